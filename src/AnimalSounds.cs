using UnityEngine;

/// <summary>
/// Plays an animal's voice on this object's AudioSource. The clip for Cat and moaning is
/// Resources "sounds/animals/Cat_moaning".
/// </summary>
public class AnimalSounds : MonoBehaviour {

	public enum AnimalSound {
		sigh,
		relieved,
		cough,
		satisfied,
		moaning
	}

	public void playSound(MiniGameAnimal animal, AnimalSound sound) {
		AudioClip clip = Resources.Load("sounds/animals/" + animal + "_" + sound) as AudioClip;
		audio.PlayOneShot(clip);
	}
}
