using UnityEngine;

/// <summary>
/// The back button of the "backbutton" scene. Also the one place that names the hospital scene.
/// </summary>
public class BackButton : MonoBehaviour {

	/// <summary>
	/// "free_version_main" in the free version, "main" otherwise.
	/// </summary>
	public static string HospitalScene() {
		return MainGameScript.IsFreeVersion() ? "free_version_main" : "main";
	}

	/// <summary>
	/// Returns to the hospital through the loading screen.
	/// </summary>
	public static void BackToHospital() {
		LoadingScreenScript.nextScene = HospitalScene();
		Application.LoadLevelAdditive("loading");
	}

	void OnTouch(UnityInputDetectorTouch touch) {
		MinigameStatistics.GetInstance().OnBackButtonPressed();
		BackToHospital();
	}
}
