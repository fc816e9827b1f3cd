/*
 * Lazily created singleton that watches scene loads and reports minigame start, cancel and finish
 * to MiniGameInfoManager.
 */
using UnityEngine;

// Record mini game result to accurately mine for statistics. 

public class MinigameStatistics
{
	private static MinigameStatistics instance = null;
	/// <summary>
	/// Static and set on every TryBeginStatistics call, so OnBackButtonPressed cancels only when
	/// the most recent load was a minigame.
	/// </summary>
	private static string lastLoadedScene = string.Empty;
	private string currentScene;
	
	
	public static MinigameStatistics GetInstance()
	{
		if (instance == null)
		{
			instance = new MinigameStatistics();	
		}
		return instance;
	}
	
	void Start () 
	{
	}
	
	void Update () 
	{
	}
	
	public void OnBackButtonPressed()
	{
		if(IsMinigame(lastLoadedScene))
		{
			OnMinigameCancelled();
		}
	}
	
	public void TryBeginStatistics(string currentLoadingScene)
	{		
		lastLoadedScene = currentLoadingScene;
		if(IsMinigame(currentLoadingScene))
		{
			OnMinigameStarted(currentLoadingScene);
		}
	}
	
	/// <summary>
	/// Case-insensitive substring test: "Airport_MiniGame2" counts and "Menu" does not. A null
	/// scene throws.
	/// </summary>
	public bool IsMinigame (string scene)
	{
		bool isMinigame = false;
		if (scene.ToLower().Contains("minigame"))
		{
			isMinigame = true;
		}
		return isMinigame;
	}
		
	private void OnMinigameStarted(string loadingScene)
	{
		Debug.Log("******************"+loadingScene+" record started");
		// currentScene changes only for minigames, so the later logs name the last minigame
		// started.
		currentScene = loadingScene;
		MiniGameInfoManager.GetInstance().OnGameStart(loadingScene);
	}
	
	private void OnMinigameCancelled()
	{	
		Debug.Log("******************"+currentScene+" record cancelled");
		MiniGameInfoManager.GetInstance().OnGameCancelled();
	}
	
	/// <summary>
	/// Also increases the played count kept by PopUpBox.
	/// </summary>
	public void OnMinigameCompleted()
	{
		Debug.Log("******************"+currentScene+" record finished");
		MiniGameInfoManager.GetInstance().OnGameFinished();
		PopUpBox.AddMinigamePlayedTimes();
	}
	
	
}
