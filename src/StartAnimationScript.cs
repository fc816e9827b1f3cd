using UnityEngine;

public class StartAnimationScript : MonoBehaviour {

	/// <summary>
	/// The full version's store page, opened by FullVersionButton.
	/// </summary>
	public static string fullVersionPageUrl = "http://www.example.com/full-version";
}
