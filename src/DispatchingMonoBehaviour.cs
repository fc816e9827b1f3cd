using UnityEngine;

/// <summary>
/// Base for scripts that report events as messages to their own object.
/// </summary>
public class DispatchingMonoBehaviour : MonoBehaviour {

	/// <summary>
	/// Sends the message to this object; no receiver is required.
	/// </summary>
	protected void DispatchMessage(string message, object value) {
		gameObject.SendMessage(message, value, SendMessageOptions.DontRequireReceiver);
	}
}
