using UnityEngine;

/// <summary>
/// The "parents" scene. A touch on its child "backButton" goes back to the hospital, which then
/// opens at the roof (MainGameScript.GoToRoofNextTime was set on the way here).
/// </summary>
public class ParentsPageManager2 : MonoBehaviour {

	/// <summary>
	/// Set by MainScreenOverlay.
	/// </summary>
	public static IMainScreenOverlayConnector connector;

	void Start () {
		transform.Find("backButton").GetComponent<UnityInputDetectorBehaviour>().addExternalListener(gameObject);
	}

	void OnTouch(UnityInputDetectorTouch touch) {
		BackButton.BackToHospital();
	}
}
