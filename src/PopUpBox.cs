using UnityEngine;

public class PopUpBox : MonoBehaviour {

	private const string playedTimesKey = "minigameplayedtimes";

	/// <summary>
	/// Adds one to the played count kept in PlayerPrefs and saves it.
	/// </summary>
	public static void AddMinigamePlayedTimes() {
		PlayerPrefs.SetInt(playedTimesKey, PlayerPrefs.GetInt(playedTimesKey, 0) + 1);
		PlayerPrefs.Save();
	}
}
