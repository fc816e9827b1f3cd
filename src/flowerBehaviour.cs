using UnityEngine;


[RequireComponent(typeof(PackedSprite))]
public class flowerBehaviour : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// The animation starts, and then the frame is forced to 1 so the bloom is shown at once.
	/// </summary>
	public void flowerBloom(){
		GetComponent<PackedSprite> ().PlayAnim (0);
		GetComponent<PackedSprite>().SetCurFrame(1);
	}
}
