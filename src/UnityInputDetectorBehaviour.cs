using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Turns mouse presses into touch messages for this object and its external listeners. A press
/// whose front-most collider is this object's sends OnTouch; its release sends
/// OnTouchReleaseAnywhere, and OnTouchRelease as well when the pointer is still over this object.
/// </summary>
public class UnityInputDetectorBehaviour : MonoBehaviour {

	private static Camera touchCamera;

	private List<GameObject> listeners = new List<GameObject>();
	private UnityInputDetectorTouch touch;

	/// <summary>
	/// Touches are hit through this camera; Camera.main while none is set or it was destroyed.
	/// </summary>
	public static void setCamera(Camera newCamera) {
		touchCamera = newCamera;
	}

	public void addExternalListener(GameObject listener) {
		listeners.Add(listener);
	}

	void Update () {
		if (Input.GetMouseButtonDown(0) && IsUnderPointer()) {
			touch = new UnityInputDetectorTouch();
			touch.source = this;
			touch.fingerId = 0;
			touch.position = Input.mousePosition;
			Send("OnTouch");
		}

		if (Input.GetMouseButtonUp(0) && touch != null) {
			touch.position = Input.mousePosition;
			// The hit is taken at the release, before any handler can move or switch off the object.
			bool over = IsUnderPointer();
			Send("OnTouchReleaseAnywhere");
			if (over) {
				Send("OnTouchRelease");
			}
			touch = null;
		}
	}

	private bool IsUnderPointer() {
		Camera cam = touchCamera;
		if (cam == null) {
			cam = Camera.main;
		}
		RaycastHit hit;
		return Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out hit)
			&& hit.collider.gameObject == gameObject;
	}

	private void Send(string message) {
		gameObject.SendMessage(message, touch, SendMessageOptions.DontRequireReceiver);
		// Destroyed listeners are skipped.
		for (int i = 0; i < listeners.Count; i++) {
			if (listeners[i]) {
				listeners[i].SendMessage(message, touch, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
