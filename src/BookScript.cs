using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The sticker book, on the root of the "book" prefab (a BoxCollider over the screen and a
/// UnityInputDetectorBehaviour). A touch anywhere on the open book closes it.
/// </summary>
public class BookScript : MonoBehaviour {

	// Stickers fill a 4 x 3 grid of book-local places, row by row from the top left; the 13th
	// sticker starts over at the first place.
	private const int columns = 4;
	private const int rows = 3;
	private const float firstX = -1.5f;
	private const float firstY = 1.0f;
	private const float spacing = 1.0f;
	private const float stickerZ = -0.1f;

	/// <summary>
	/// Filled by DataPersistence.LoadData, saved by DataPersistence.
	/// </summary>
	public static List<StickerData> stickers;

	private static BookScript book;

	/// <summary>
	/// True while a book is open.
	/// </summary>
	public static bool isPresent() {
		return book != null;
	}

	/// <summary>
	/// With newSticker, a sticker of that frame is first added at the next place and saved. The
	/// book opens in front of the main camera.
	/// </summary>
	public static void showBook(bool newSticker, int frame) {
		if (newSticker) {
			int place = stickers.Count % (columns * rows);
			StickerData data = new StickerData();
			data.frame = frame;
			data.x = firstX + (place % columns) * spacing;
			data.y = firstY - (place / columns) * spacing;
			data.z = stickerZ;
			stickers.Add(data);
			DataPersistence.saveStickers();
		}

		book = (Instantiate(Resources.Load("book")) as GameObject).GetComponent<BookScript>();
		Vector3 position = Camera.main.transform.position;
		position.z += 1.0f;
		book.transform.position = position;

		foreach (StickerData data in stickers) {
			GameObject sticker = new GameObject("sticker");
			sticker.transform.parent = book.transform;
			sticker.transform.localPosition = new Vector3(data.x, data.y, data.z);
			sticker.AddComponent<PackedSprite>().SetCurFrame(data.frame);
		}
	}

	void OnTouch(UnityInputDetectorTouch touch) {
		Destroy(gameObject);
	}
}
