using UnityEngine;

public class FullVersionPage : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Loads the strings for the device language when the page starts.
		LanguageManager.Load( Application.systemLanguage );
	}
	
	// Update is called once per frame
	void Update () {
	}
}
