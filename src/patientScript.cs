using UnityEngine;

/// <summary>
/// On every patient prefab. A new patient is in neither a ward nor a seat (both ids -1).
/// </summary>
public class patientScript : MonoBehaviour {

	/// <summary>
	/// Each member name is also the name of the mini-game's scene.
	/// </summary>
	public enum GameType {
		miniGame1,
		miniGame2,
		miniGame5,
		miniGame11,
		miniGame12
	}

	public int wardId = -1;
	public int sitId = -1;
	public int patientId;
	public MiniGameAnimal animalType;
	public GameType gameType;

	/// <summary>
	/// Plays the sprite's "satisfied" animation once.
	/// </summary>
	public void showSatisfiedMood() {
		GetComponent<PackedSprite>().PlayAnim("satisfied");
	}
}
