using UnityEngine;

/// <summary>
/// Keeps children out of the parents' page. Hidden until BringParentLock; a press held on it for
/// holdTime seconds hides it again and sends OnParentLockUnlocked to the object that brought it.
/// Releasing earlier cancels the hold.
/// </summary>
public class ParentLock : MonoBehaviour {

	private const float holdTime = 2.0f;

	private GameObject target;
	private bool holding;
	private float pressTime;

	void Start () {
		Show(false);
	}

	void Update () {
		if (!holding) {
			return;
		}
		if (!Input.GetMouseButton(0)) {
			holding = false;
		} else if (Time.time - pressTime >= holdTime) {
			holding = false;
			Show(false);
			target.SendMessage("OnParentLockUnlocked");
		}
	}

	public void BringParentLock(GameObject newTarget) {
		target = newTarget;
		Show(true);
	}

	void OnTouch(UnityInputDetectorTouch touch) {
		holding = true;
		pressTime = Time.time;
	}

	/// <summary>
	/// Hidden, the lock has no collider either, so it blocks no touches.
	/// </summary>
	private void Show(bool show) {
		foreach (Renderer r in GetComponentsInChildren<Renderer>()) {
			r.enabled = show;
		}
		collider.enabled = show;
	}
}
