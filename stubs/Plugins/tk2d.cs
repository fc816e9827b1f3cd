// A small working replacement for 2D Toolkit's tk2dTextMesh and tk2dAnimatedSprite, written from
// their callers. Nothing is drawn; an animation started is logged.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";
}

public class tk2dAnimatedSprite : MonoBehaviour
{
	public bool isPlaying;

	public void Play()
	{
		isPlaying = true;
		Debug.Log("[sprite] " + name + ": play");
	}

	public void Stop()
	{
		isPlaying = false;
	}
}
