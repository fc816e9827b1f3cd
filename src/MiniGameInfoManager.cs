using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Counts, per mini-game, its starts, cancels and finishes. Cancels and finishes count for the game
/// started last.
/// </summary>
public class MiniGameInfoManager {

	private static MiniGameInfoManager instance;

	private Dictionary<string, int> starts = new Dictionary<string, int>();
	private Dictionary<string, int> cancels = new Dictionary<string, int>();
	private Dictionary<string, int> finishes = new Dictionary<string, int>();
	private string currentGame = string.Empty;

	public static MiniGameInfoManager GetInstance() {
		if (instance == null) {
			instance = new MiniGameInfoManager();
		}
		return instance;
	}

	public void OnGameStart(string game) {
		currentGame = game;
		Debug.Log(game + " started " + Count(starts) + " times");
	}

	public void OnGameCancelled() {
		Debug.Log(currentGame + " cancelled " + Count(cancels) + " times");
	}

	public void OnGameFinished() {
		Debug.Log(currentGame + " finished " + Count(finishes) + " times");
	}

	/// <summary>
	/// Adds one for the current game and returns its new count.
	/// </summary>
	private int Count(Dictionary<string, int> counts) {
		int count;
		counts.TryGetValue(currentGame, out count);
		counts[currentGame] = ++count;
		return count;
	}
}
