using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
[RequireComponent(typeof(PackedSprite))]
[RequireComponent(typeof(UnityInputDetectorBehaviour))]

public class FanBehaviour : MonoBehaviour {

	PackedSprite fanSprite;
	bool isWorking;

	public AudioClip fanStop;

	// Use this for initialization
	void Start () {
		fanSprite = GetComponent<PackedSprite> ();
	}
	
	// Update is called once per frame
	void Update () {

	}

	void startFan() {
		fanSprite.PlayAnim (0); //swing time;
		isWorking = true;
		audio.Play ();

		// let animals on the ward know they're feeling nice
		// could be 2 wards per floor, this one's top or bottom floor, which wards they're on
		int floor = transform.parent.GetComponentInChildren<wardScript>().floor;
		FindAnimalOnBedScript.showSatisfiedOnWard((floor - 1) * 2);
		FindAnimalOnBedScript.showSatisfiedOnWard((floor - 1) * 2 + 1);
	}

	void stopFan() {
		fanSprite.PlayAnim (2); //stop time;
		isWorking = false;
		audio.PlayOneShot (fanStop);
	}

	void OnTouchRelease(UnityInputDetectorTouch t) {
		if (!isWorking) startFan ();
		else { stopFan (); return; }
		// This uses the TrashAreaScript id as the floor number, with the same two-wards-per-floor
		// mapping. Only a fan that was just started gets here.
		int id = transform.parent.GetComponentInChildren<TrashAreaScript> ().id;
		FindAnimalOnBedScript.showSatisfiedOnWard((id - 1) * 2);
		FindAnimalOnBedScript.showSatisfiedOnWard((id - 1) * 2 + 1);
	}
}
