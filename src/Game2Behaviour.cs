using UnityEngine;

/// <summary>
/// Mini-game 2's controller. The face part is its Animation, played from Start; the bacteria wake
/// once it has ended.
/// </summary>
public class Game2Behaviour : MonoBehaviour {

	private bool faceFinished;

	void Start () {
		animation.Play();
	}

	void Update () {
		if (!faceFinished && !animation.isPlaying) {
			faceFinished = true;
		}
	}

	public bool faceGameFinished() {
		return faceFinished;
	}
}
