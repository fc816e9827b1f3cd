using UnityEngine;

/// <summary>
/// Keeps this object's AudioSource muted while sound is switched off.
/// </summary>
public class AudioVolumeControl : MonoBehaviour {

	void Update () {
		audio.mute = !PersistentData.Get().soundEnabled;
	}
}
