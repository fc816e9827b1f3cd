/*
 * Forwards spray and flower actions to child components found once in Start.
 */
using UnityEngine;

public class flowerSetBehaviour : MonoBehaviour {

	sprayBehaviour spray;
	flowerBehaviour flower;
	bool switchFlag;

	// Use this for initialization
	void Start () {
		spray = GetComponentInChildren<sprayBehaviour> ();
		flower = GetComponentInChildren<flowerBehaviour> ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// The floor comes from a wardScript under the parent, and both of that floor's wards are
	/// cheered. For example, floor 2 gives wards 2 and 3.
	/// </summary>
	public void sprayWater(){
		spray.sprayWater ();
		int floor = transform.parent.GetComponentInChildren<wardScript> ().floor;
		FindAnimalOnBedScript.showSatisfiedOnWard((floor - 1) * 2);
		FindAnimalOnBedScript.showSatisfiedOnWard((floor - 1) * 2 + 1);
	}

	public void sprayMove(){
		spray.sprayMove ();
	}

	public void sprayPutDown(){
		spray.sprayPutDown ();
	}

	public void flowerBloom(){
		flower.flowerBloom ();
	}

	/// <summary>
	/// Plays the Animation on this object.
	/// </summary>
	public void play(){
		GetComponent<Animation>().Play ();
	}
}
