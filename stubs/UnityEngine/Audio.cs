// A stand-in for Unity (the host engine, not rebuilt here): sound. Nothing is heard; each sound
// started is logged by its clip's name.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length;

		public AudioClip(string name, float length)
		{
			this.name = name;
			this.length = length;
		}
	}

	public class AudioSource : Behaviour
	{
		float played;
		bool playing;

		public AudioClip clip;
		public bool loop;
		public bool mute;
		public bool playOnAwake = true;
		public float volume = 1;

		/// <summary>Until the clip's length has run; a looping source until Stop.</summary>
		public bool isPlaying
		{
			get { return playing && (loop || played < clip.length); }
		}

		public void Play()
		{
			if (clip == null) return;
			playing = true;
			played = 0;
			Heard(clip);
		}

		public void Stop()
		{
			playing = false;
		}

		public void PlayOneShot(AudioClip oneShot)
		{
			if (oneShot != null) Heard(oneShot);
		}

		/// <summary>Plays the clip on a source of its own, so it outlives the caller's object.</summary>
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			if (clip != null) Host.Output("[sound] " + clip.name);
		}

		void Heard(AudioClip sound)
		{
			if (!mute) Host.Output("[sound] " + sound.name);
		}

		internal void Tick(float seconds)
		{
			played += seconds;
		}
	}
}
