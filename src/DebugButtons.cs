/*
 * Turns each child button into a debug level selector by parsing the touched text as a level
 * number.
 */
using UnityEngine;

public class DebugButtons : MonoBehaviour {

	// Use this for initialization
	void Start () {
		UnityInputDetectorBehaviour[] debugButtons = GetComponentsInChildren<UnityInputDetectorBehaviour> ();
		foreach (UnityInputDetectorBehaviour ub in debugButtons) {
			// This object listens to every child input detector, so one OnTouch handles all of the
			// buttons.
			ub.addExternalListener(gameObject);
		}
	}

	void OnTouch(UnityInputDetectorTouch touch){
		tk2dTextMesh textSource=touch.source.GetComponent<tk2dTextMesh> ();
		Debug.Log ("parsing " + textSource.text);
		// int.Parse throws if the button text is not an integer.
		int level = int.Parse (textSource.text);
		MainGameScript.setOverrideLevel (level);
	}
	// Update is called once per frame
	void Update () {
	
	}
}
