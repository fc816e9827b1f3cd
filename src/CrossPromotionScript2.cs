using UnityEngine;

/// <summary>
/// Holds this build's id in the maker's catalogue. 7 is the free version (see
/// MainGameScript.IsFreeVersion).
/// </summary>
public class CrossPromotionScript2 : MonoBehaviour {

	public static int gameId = 7;
}
