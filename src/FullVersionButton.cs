using UnityEngine;

public class FullVersionButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Opens the page on release rather than on press.
	/// </summary>
	void OnTouchRelease(UnityInputDetectorTouch t) {
		Application.OpenURL(StartAnimationScript.fullVersionPageUrl);
	}
}
