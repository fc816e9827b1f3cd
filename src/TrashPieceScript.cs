using UnityEngine;

/// <summary>
/// A piece of trash dragged with its Drag. While one is dragged, the hospital ignores touches and
/// the building does not scroll.
/// </summary>
public class TrashPieceScript : MonoBehaviour {

	private static bool beingDragged;

	public static bool isPieceIsBeingDragged() {
		return beingDragged;
	}

	void OnDragStart(Drag drag) {
		beingDragged = true;
	}

	void OnDragEnd(Drag drag) {
		beingDragged = false;
	}
}
