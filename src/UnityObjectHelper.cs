using UnityEngine;

public class UnityObjectHelper {

	/// <summary>
	/// The first live object of type T, or null.
	/// </summary>
	public static T FindObjectByType<T>() where T : Object {
		return Object.FindObjectOfType(typeof(T)) as T;
	}
}
