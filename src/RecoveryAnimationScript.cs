using UnityEngine;

/// <summary>
/// On the root of the "recoveryAnimation" prefab. Plays the cured animal's recovery animation, then
/// opens the sticker book with its new sticker; once the book is closed, goes back to the hospital.
/// </summary>
public class RecoveryAnimationScript : MonoBehaviour {

	private bool bookShown;
	private bool leaving;

	/// <summary>
	/// Records the mini-game as completed and shows the animation in front of the main camera,
	/// behind the book that follows.
	/// </summary>
	public static void show() {
		MinigameStatistics.GetInstance().OnMinigameCompleted();
		GameObject recovery = Instantiate(Resources.Load("recoveryAnimation")) as GameObject;
		Vector3 position = Camera.main.transform.position;
		position.z += 2.0f;
		recovery.transform.position = position;
	}

	void Start () {
		animation.Play();
	}

	void Update () {
		if (!bookShown) {
			if (!animation.isPlaying) {
				bookShown = true;
				BookScript.showBook(true, (int)DataStore.GetInstance().AnimalType);
			}
		} else if (!leaving && !BookScript.isPresent()) {
			leaving = true;
			BackButton.BackToHospital();
		}
	}
}
