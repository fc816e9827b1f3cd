using UnityEngine;
/**
 * Handles Touch on the "Info for Parents" button on the top bar (left)
 * 
*/
public class ForParentsButtonBehaviour : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	private bool unlocked;

	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Ignores touches once unlocked, so a second tap cannot start another loading sequence.
	/// </summary>
	void OnTouch(UnityInputDetectorTouch t) {
		if (unlocked) {
			return;
		}

        BuildingScrollBehaviour building =  FindObjectOfType(typeof(BuildingScrollBehaviour)) as BuildingScrollBehaviour;
        // The parent lock only opens when no loading screen exists and the building is not
        // scrolling.
        if (LoadingScreenScript.isInstanceNull() && building.state != BuildingScrollBehaviour.State.ANIMATING)
        {
		    ParentLock pl = UnityObjectHelper.FindObjectByType<ParentLock>();
		    pl.BringParentLock (gameObject);
        }
	}	

	void OnParentLockUnlocked()
	{
		if (unlocked) {
			return;
		}
		// Set before loading so that a repeated unlock callback cannot load the scene twice.
		unlocked = true;

		MainGameScript.GoToRoofNextTime();

		LoadingScreenScript.nextScene = "parents";
		// An additive load keeps this scene while the loading scene brings in "parents".
		Application.LoadLevelAdditive("loading");
	}

}
