using UnityEngine;

/// <summary>
/// The helper's hand ("HandPrefab" of a step). It slides in holding an item and hides once the item
/// is taken.
/// </summary>
public class HandAnimationBehaviour : MonoBehaviour {

	private const float enterTime = 0.5f;
	private static readonly Vector3 enterOffset = new Vector3(0, -2.0f, 0);

	private Vector3 place;

	/// <summary>
	/// Awake, not Start: step 1 hands over its item from its own Start.
	/// </summary>
	void Awake () {
		place = transform.position;
	}

	/// <summary>
	/// The item becomes the hand's child at the hand's position, keeping its own depth, and the
	/// hand slides up into its place.
	/// </summary>
	public void ShowAnItem(GameObject item) {
		// Before the item is attached, so only the hand's own renderers are switched on.
		ShowRenderers(true);
		transform.position = place + enterOffset;

		Vector3 itemPosition = transform.position;
		itemPosition.z = item.transform.position.z;
		item.transform.parent = transform;
		item.transform.position = itemPosition;

		iTween.MoveTo(gameObject, iTween.Hash("position", place, "time", enterTime, "easetype", "easeOutQuad"));
	}

	public void HideHand() {
		ShowRenderers(false);
	}

	private void ShowRenderers(bool show) {
		foreach (Renderer r in GetComponentsInChildren<Renderer>()) {
			r.enabled = show;
		}
	}
}
