/*
 * Plays looping background music on an object kept across scene loads, and cross-fades whenever
 * the clip changes. Each change adds a new AudioSource at volume 0 that Update raises to 0.25,
 * while the previous source fades to 0 and is destroyed. Requests made before Start only store the
 * clip, and Start plays it.
 */
using UnityEngine;
using System.Collections.Generic;

public class MusicScript : MonoBehaviour {
	public List<AudioClip> miniGameClips;
	public AudioClip mainClip;
	AudioSource currentSource;
	AudioSource oldSource;
	AudioClip currentClip;
	public MusicScript()
	{
		
	}
    bool inited = false;
	void Start ()
	{
        inited = true; 
		DontDestroyOnLoad(gameObject);
        if(currentClip!=null)
            tryPlay();
	}
	
	public void playMainMusic()
	{
		currentClip = mainClip;
        tryPlay();
        
	}
	
	public void playMiniMusic()
	{
		int index = Mathf2.BetterRandomInt(0, miniGameClips.Count-1);
		currentClip = miniGameClips[index];
        tryPlay();
	}
	
	void tryPlay()
	{
        if (!inited) return;
        // A source still fading out from an earlier change is dropped at once.
        if (oldSource != null) Destroy(oldSource);
        // The old source stops looping, so it ends at the clip's end even if the fade has not
        // finished.
        oldSource = currentSource;

        if (oldSource != null)
            oldSource.loop = false;
        Debug.Log("music change: "+oldSource);

		currentSource = gameObject.AddComponent<AudioSource>();
        currentSource.loop = true;
        currentSource.playOnAwake = false;
        currentSource.volume = 0;
        currentSource.clip = currentClip;
		currentSource.Play();
		
	}
	
	void Update()
	{
		if(currentSource && currentSource.volume != 0.25f)
		{
			// MoveTowards never overshoots, so the exact comparison ends; at one unit per second a
			// fade in from 0 to 0.25 takes a quarter second, and the fade out below takes the
			// same.
			currentSource.volume = Mathf.MoveTowards(currentSource.volume, 0.25f, Time.deltaTime);
		}
		if(oldSource)
		{
			if(oldSource.volume != 0)
			{
                Debug.Log("lowering volume");
				oldSource.volume = Mathf.MoveTowards(oldSource.volume, 0, Time.deltaTime);
			}
			else
			{
				Destroy(oldSource);
                oldSource = null;
			}
			
		}
	}
}
