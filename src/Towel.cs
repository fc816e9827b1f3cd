/*
 * Handles the towel in the second step: the first touch detaches it from the panda hand and resets
 * its rotation; Minigame12Step2 then calls PlacedOnHead to stop dragging, TweenToCorrectPosition
 * to move it onto the head and MoveAway to lift it 3 units over 0.7 s.
 */
using UnityEngine;

public class Towel : MonoBehaviour {
	
	public HandAnimationBehaviour pandaHand;
	private Drag dragger;
	private bool isOnPandaHand = true;
	
	void Start () {
		dragger = GetComponent<Drag>();
	}
	
	// Update is called once per frame
	void Update () {
	}

	private void OnTouch(UnityInputDetectorTouch touch){
		if (isOnPandaHand){
			transform.parent = null;
			transform.Rotate(Vector3.zero);
			pandaHand.HideHand();
			transform.localEulerAngles = Vector3.zero;
			isOnPandaHand = false;
		}
	}
	
	public void PlacedOnHead(){
		collider.enabled = false;
		dragger.StopDragging();
	}
	
	public void TweenToCorrectPosition(Vector3 tweenTo){
		Debug.Log("TweenTo amount " + tweenTo);
		// MoveTo takes an absolute target, unlike the relative MoveBy in MoveAway.
		iTween.MoveTo(gameObject, iTween.Hash(
			"position", tweenTo,
			"time", 0.5f,
			"easetype", "easeOutQuad"
			));
	}
	
	public void MoveAway(){
		Vector3 tweenAmount;
		tweenAmount = Vector3.zero;
		tweenAmount.y += 3;
		iTween.MoveBy(gameObject, iTween.Hash(
			"amount", tweenAmount,
			"time", 0.7f,
			"easetype", "easeInQuad"
			));
	}

}
