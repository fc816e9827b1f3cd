// A stand-in for Unity (the host engine, not rebuilt here): components, behaviours and scripts.

namespace UnityEngine
{
	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public string tag
		{
			get { return gameObject.tag; }
			set { gameObject.tag = value; }
		}

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return gameObject.GetComponentsInChildren<T>(); }

		public Renderer renderer { get { return gameObject.renderer; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Animation animation { get { return gameObject.animation; } }
		public Collider collider { get { return gameObject.collider; } }
		public Camera camera { get { return gameObject.camera; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				if (this is MonoBehaviour b && b.awake) Host.Call(b, value ? "OnEnable" : "OnDisable", null);
			}
		}
	}

	/// <summary>The base of every script. Awake and OnEnable run when added, Start before the first Update.</summary>
	public class MonoBehaviour : Behaviour
	{
		internal bool awake;
		internal bool started;

		public void Invoke(string methodName, float time)
		{
			Host.invokes.Add(new Host.Pending { target = this, method = methodName, due = Time.time + time, order = Host.invokeOrder++ });
		}

		public void CancelInvoke()
		{
			foreach (Host.Pending p in Host.invokes)
			{
				if (p.target == this) p.cancelled = true;
			}
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}
}
