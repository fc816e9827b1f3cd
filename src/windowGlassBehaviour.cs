using UnityEngine;

/// <summary>
/// Touchable window; MainGameScript animates its glass on a touch.
/// </summary>
public class windowGlassBehaviour : MonoBehaviour {

	public void animateGlass() {
		GetComponent<PackedSprite>().PlayAnim(0);
	}
}
