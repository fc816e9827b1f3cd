/*
 * Builds a fixed set of child AudioSources sharing one clip in Start, so that Play can overlap up
 * to maxPlaying copies of the sound.
 */
using UnityEngine;
using System.Collections.Generic;

public class AudioPool : MonoBehaviour {
  public AudioClip clip;
  /// <summary>
  /// Read only in Start, so changing it afterwards does not resize the pool.
  /// </summary>
  public int maxPlaying = 6;

  private List<AudioSource> pool;

  // Use this for initialization
  void Start () {
    pool = new List<AudioSource>();
    for (int i=0; i < maxPlaying; ++i) {
      GameObject childObj = new GameObject();
      childObj.transform.parent = transform;
      AudioSource src = childObj.AddComponent<AudioSource>();
      src.playOnAwake = false;
      src.clip = clip;
      childObj.AddComponent<AudioVolumeControl>();

      pool.Add(src);
    }
  }

  // Update is called once per frame
  void Update () {
	
	}

  public void Play() {
    // When every source is busy, Find returns null and this request is dropped silently.
    AudioSource src = pool.Find(s => !s.isPlaying);
    if (src != null) {
      src.Play();
    }
  }

}
