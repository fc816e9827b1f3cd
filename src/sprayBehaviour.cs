using UnityEngine;

[RequireComponent(typeof(AudioSource))]
[RequireComponent(typeof(PackedSprite))]

public class sprayBehaviour : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void sprayWater(){
		GetComponent<PackedSprite>().PlayAnim (0);
		audio.Play();
	}
	public void sprayMove(){
		GetComponent<PackedSprite>().PlayAnim (1);
	}
	public void sprayPutDown(){
		// Shows the static sprite again, which ends whichever spray animation was playing.
		GetComponent<PackedSprite>().RevertToStatic ();
	}

}
