/*
 * Handles the thermometer in the first step: the first touch takes it off the panda hand, resets
 * its rotation and asks Minigame12Step1 to show the target marker. Minigame12Step1 then disables
 * it with EnableDragging(false), calls PlayThermometerAnimation, which plays the burst sound and
 * starts the animation 0.3 s later, and finally MoveAway, which shows spriteDown and slides it 6
 * right and 0.5 down over 0.8 s.
 */
using UnityEngine;

public class Thermometer : MonoBehaviour {

	public HandAnimationBehaviour pandaHand;
	private Minigame12Step1 step;
	private Drag dragger;
	private AudioSource burstSound;
	private bool isOnPandaHand = true;

	// Use this for initialization
	void Start () {
		step = (Minigame12Step1)Object.FindObjectOfType(typeof(Minigame12Step1));
		burstSound = transform.Find("burstSound").GetComponent<AudioSource>();
		dragger = GetComponent<Drag>();
	}
	
	// Update is called once per frame
	void Update () {
	}

	private void OnTouch(UnityInputDetectorTouch touch){

		if (isOnPandaHand){
			transform.parent = null;
			pandaHand.HideHand(); 
			isOnPandaHand = false;
			
			transform.localEulerAngles = Vector3.zero;
			ShowTargetMarker();
		}
		

	}

	private void ShowTargetMarker(){
		step.ShowThermometerTargetMarker(true);
	}

	/// <summary>
	/// Disabling also stops a drag in progress; the collider toggle decides whether touches reach
	/// it.
	/// </summary>
	public void EnableDragging(bool enable){
		if(!enable){
			dragger.StopDragging();
		}
		collider.enabled = enable;
	}
	
	public void PlayThermometerAnimation(){
		// stop clicks
		collider.enabled = false;
		burstSound.audio.Play();
		Invoke("PlayAnimation", 0.3f);
	}
	
	private void PlayAnimation(){
		animation.Play();
	}
	
	public void MoveAway(){
		// Show end
		GameObject spriteDown = transform.Find("spriteDown").gameObject;
		spriteDown.renderer.enabled = true;
		
		Vector3 tweenAmount;
		tweenAmount = Vector3.zero;
		tweenAmount.x += 6;
		tweenAmount.y -= .5f;
		iTween.MoveBy(gameObject, iTween.Hash(
			"amount", tweenAmount,
			"time", 0.8f,
			"easetype", "easeInQuad"
			));
	}
}
