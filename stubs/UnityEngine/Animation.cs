// A stand-in for Unity (the host engine, not rebuilt here): legacy animation. A clip is a name, a
// length and timed events; passing an event's time sends its function name to the object.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AnimationEvent
	{
		public float time;
		public string functionName;
	}

	public class AnimationClip : Object
	{
		internal readonly List<AnimationEvent> events = new List<AnimationEvent>();
		public float length;

		public AnimationClip(string name, float length)
		{
			this.name = name;
			this.length = length;
		}

		public void AddEvent(AnimationEvent e)
		{
			events.Add(e);
		}
	}

	public class AnimationState
	{
		internal AnimationClip clip;
		internal bool playing;
		public float speed = 1;
		public float time;

		public float length { get { return clip.length; } }
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		/// <summary>The default clip; with playAutomatically it plays when the object wakes.</summary>
		public AnimationClip clip;
		public bool playAutomatically = true;

		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				return states.TryGetValue(name, out s) ? s : null;
			}
		}

		public void AddClip(AnimationClip c, string name)
		{
			states[name] = new AnimationState { clip = c };
		}

		public bool isPlaying
		{
			get
			{
				foreach (AnimationState s in states.Values)
				{
					if (s.playing) return true;
				}
				return false;
			}
		}

		public bool Play()
		{
			return clip != null && Play(clip.name);
		}

		/// <summary>Plays on from the state's time; a finished clip starts again.</summary>
		public bool Play(string name)
		{
			AnimationState s = this[name];
			if (s == null) return false;
			Stop();
			s.playing = true;
			Host.Output("[animation] " + gameObject.name + ": " + name);
			return true;
		}

		public void Stop()
		{
			foreach (AnimationState s in states.Values) s.playing = false;
		}

		internal void Tick(float seconds)
		{
			foreach (AnimationState s in new List<AnimationState>(states.Values))
			{
				if (!s.playing) continue;
				float from = s.time;
				float to = Mathf.Clamp(from + seconds * s.speed, 0, s.length);
				foreach (AnimationEvent e in s.clip.events.ToArray())
				{
					bool passed = s.speed >= 0 ? e.time > from && e.time <= to : e.time < from && e.time >= to;
					if (passed) gameObject.SendMessage(e.functionName, null, SendMessageOptions.RequireReceiver);
				}
				s.time = to;
				if (s.speed >= 0 ? to >= s.length : to <= 0)
				{
					s.playing = false;
					s.time = 0;
				}
			}
		}
	}
}
