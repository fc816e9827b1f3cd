using UnityEngine;

public class Mathf2 {

	/// <summary>
	/// Uniform over min..max with both ends included, e.g. (0, Count - 1) picks any list index.
	/// </summary>
	public static int BetterRandomInt(int min, int max) {
		return Random.Range(min, max + 1);
	}
}
