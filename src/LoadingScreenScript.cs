using UnityEngine;
using System;

/*
 * This class controls all loading screen phases
 */
public class LoadingScreenScript : MonoBehaviour {
	/// <summary>
	/// Must be set before the intro animation ends, when it is first read.
	/// </summary>
	public static string nextScene; //Scene to be loaded
	public AudioClip closeLoadingClip;
	public AudioClip loadingClip;
	private State state;

	private static LoadingScreenScript instance;
	
	//Has the singleton instance already been created
	public static bool isInstanceNull() {
		bool returnValue = true;
		if(instance != null) {
			returnValue = false;
		}
		return returnValue;
	}
	
	void Start () {
		if (instance == null) {
			instance = this;
		} else {
			Destroy(gameObject);
			return;
		}
		state = State.IN;
		// Keeps this object alive through both level loads; any later copy destroys itself in
		// Start.
		DontDestroyOnLoad(gameObject);

		audio.PlayOneShot(loadingClip);
		animation.Play ("loadinganimation");
	}
	
	void Update () {
		switch(state){
			case State.IN:
				//Waiting for your basic loading screen animation to end
				if(!animation.isPlaying){
					state = State.CLEARING;
					
					/*
					 * Currently, all the loading screens focus on the miniGames.
					 * Before loading any irrelevant levels, do stuff before loading a new level.
					 */
					if(nextScene.IndexOf("miniGame") > -1){
						MusicScript ms = FindObjectOfType(typeof(MusicScript)) as MusicScript;
						ms.playMiniMusic();
					}
					
					// Loading the empty scene first unloads the previous one, so the collection in
					// CLEARING runs while only the empty scene is loaded.
					Application.LoadLevel("empty");
				}
				
				break;
			case State.CLEARING:
				//Actual miniGame is loaded like this
				//This goes to the const. of nextScene because the previous
				//empty level is still loaded, and it would lead to an
				//infinite loop, since the condition may never be satisfied.
				if(!Application.isLoadingLevel){
					GC.Collect();
					
					state = State.LOADING;
					Application.LoadLevel (LoadingScreenScript.nextScene);
				}
				
				break;
			case State.LOADING_END_ANIMATION:
				if(!Application.isLoadingLevel){
					state = State.LOADING;
					
					//Back buttons back to the main menu
					if(nextScene.IndexOf("main") == -1)
						Application.LoadLevelAdditive("backbutton");
					
				}
				break;
			case State.LOADING:
				if(!Application.isLoadingLevel){
					state = State.OUT;
					
					/*
					 * Back buttons back to the main menu
					 */
					switch(nextScene){
						case "main":
						case "free_version_main":
						case "parents":
							break;
						default:
							Application.LoadLevelAdditive("backbutton");
							break;
					}
						
					
					animation.Play ("loadinganimationout");
				}
				break;
			case State.OUT:
				if(!animation.isPlaying){
					state = State.DONE;
					MinigameStatistics.GetInstance().TryBeginStatistics(nextScene);
					Destroy (gameObject);
					
					AudioSource.PlayClipAtPoint(closeLoadingClip, transform.position);
				}
				break;
			default:
				break;
		}
	}
	
	private enum State{
		IN, LOADING, LOADING_END_ANIMATION, OUT, CLEARING, DONE
	};
	
	/*
	 * Called when gameObject is destroyed.
	 * Needed for correct singleton behaviour
	 */
	void OnDestroy () {
		
		// Only the registered instance clears the field, so destroying a duplicate leaves the
		// singleton in place.
		if (instance == this)
			instance = null;
	}
}
