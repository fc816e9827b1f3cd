using UnityEngine;

/// <summary>
/// Touchable hall figure; MainGameScript makes it nod on a touch.
/// </summary>
public class zenleTixBehaviour : MonoBehaviour {

	public void nod() {
		GetComponent<PackedSprite>().PlayAnim(0);
	}
}
