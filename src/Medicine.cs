/*
 * Drives the potion bottle: touching lifts it off the panda hand, hides its lid and asks
 * Minigame12Step3 to open the mouth, and releasing closes the mouth unless the drop has begun.
 * DropMedicineToMouth, called by Minigame12Step3, stops dragging, tweens the bottle toward the
 * mouth and tips it with PotionRotate, whose RotationFinished event starts the pour. After 1.7
 * seconds MedicineComplited turns it back, stops the pour, reports completion and slides it away.
 */
using UnityEngine;

public class Medicine : MonoBehaviour {

	public HandAnimationBehaviour pandaHand;
	private Minigame12Step3 step;
	private Drag dragger;
	private bool isDroppingMedicine;
	private bool isTurned;
	private GameObject top;
	private bool isComplited;
	/// <summary>
	/// Starts true so only the first touch detaches the bottle from the hand.
	/// </summary>
	private bool isOnPandaHand = true;
	
	// Use this for initialization
	void Start () {
		step = (Minigame12Step3)Object.FindObjectOfType(typeof(Minigame12Step3));
		top = transform.Find ("top").gameObject;
		dragger = GetComponent<Drag>();
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void Open(){
		GameObject lid = transform.Find ("top").gameObject;
		lid.renderer.enabled = false;
	}

	private void OnTouch(UnityInputDetectorTouch touch){

		if (isOnPandaHand){
			transform.parent = null;
			pandaHand.HideHand(); 
			isOnPandaHand = false;
			
			transform.localEulerAngles = Vector3.zero;
		}
		//hide lid
		top.renderer.enabled = false;
		step.OpenMouth(true);

	}
	
	private void OnTouchReleaseAnywhere(UnityInputDetectorTouch touch){
		if(isDroppingMedicine){
			return;
		}
		
		step.OpenMouth(false);

	}

	public void DropMedicineToMouth(Vector3 tweenToDiff){
		// isDroppingMedicine makes the drop run once and stops OnTouchReleaseAnywhere from closing
		// the mouth mid-pour.
		if(isDroppingMedicine){
			return;
		}
		isDroppingMedicine = true;
		dragger.StopDragging();
		collider.enabled = false;
		
		TweenToCorrectPosition(tweenToDiff);
	}
	
	private void TweenToCorrectPosition(Vector3 tweenToDiff){
		Vector3 tweenAmount = Vector3.zero;
		// The move is a fixed (1.1, 1.9) plus the caller's difference; with a zero difference the
		// bottle moves 1.1 right and 1.9 up.
		tweenAmount.y += 1.9f + tweenToDiff.y; 
		tweenAmount.x += 1.1f + tweenToDiff.x; 
		
		iTween.MoveBy(gameObject, iTween.Hash(
			"amount", tweenAmount,
			"time", 0.5f,
			"easetype", "easeOutQuad",
			"oncomplete", "FinishedTween"
			));
	}
	
	private void FinishedTween() {
		Debug.Log("Tween Ok");
		RotatePotionForward(true);
	}
	
	private void RotatePotionForward(bool forward){
		Debug.Log ("RotatePotionForward - forward");
		string potionRotaoinAnimation = "PotionRotate";
		if(forward && !isTurned){
			animation[potionRotaoinAnimation].speed = 1f;
			animation.Play();
			isTurned = true;
			Invoke("MedicineComplited", 1.7f);
		}else if(isTurned && !forward){
			animation[potionRotaoinAnimation].speed = -1.0f; // reverse!
			// if animation ended already
			if(!animation.isPlaying){
				animation[potionRotaoinAnimation].time = animation[potionRotaoinAnimation].length;
			}
			animation.Play();
			isTurned = false;
		}
		
	}
	
	
	//animation event
	private void RotationFinished(){
		// The speed check lets only forward playback start the pour, not the turn back.
		if(animation[("PotionRotate")].speed > 0){
			step.PlayDropPotionAnimation();
		}
	}
	
	private void MedicineComplited(){
		// Guards so StepComplited is reported once.
		if(isComplited){
			return;
		}
		RotatePotionForward(false);
		step.StopPlayDropPotionAnimation();
		Invoke("MoveAway", 0.4f);
		isComplited = true;
		step.StepComplited();
	}
	
	public void MoveAway(){
		Vector3 tweenAmount;
		tweenAmount = Vector3.zero;
		tweenAmount.x += 6;
		tweenAmount.y -= .5f;
		iTween.MoveBy(gameObject, iTween.Hash(
			"amount", tweenAmount,
			"time", 0.4f,
			"easetype", "easeInQuad"
			));
	}
}
