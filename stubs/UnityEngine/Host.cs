// A stand-in for Unity (the host engine, not rebuilt here): the world and its frame loop, and the
// controls the host (the start program, the tests) drives it with.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public static class Host
	{
		internal class Pending
		{
			public MonoBehaviour target;
			public string method;
			public float due;
			public long order;
			public bool cancelled;
		}

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
		internal static List<Pending> invokes = new List<Pending>();
		internal static long invokeOrder;
		internal static List<Object> destroyQueue = new List<Object>();
		internal static List<KeyValuePair<string, bool>> levelQueue = new List<KeyValuePair<string, bool>>();
		internal static int buildingPrefab;
		static int batchDepth;
		static List<Component> batch = new List<Component>();
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static Dictionary<string, Func<Object>> assetFactories = new Dictionary<string, Func<Object>>();
		static Dictionary<string, Object> assets = new Dictionary<string, Object>();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static List<KeyValuePair<FieldInfo, object>> scriptStatics;

		/// <summary>Where everything logged goes.</summary>
		public static Action<string> Output = Console.WriteLine;
		/// <summary>Application.persistentDataPath.</summary>
		public static string DataPath = ".";
		/// <summary>Application.systemLanguage.</summary>
		public static SystemLanguage Language = SystemLanguage.English;
		/// <summary>The fixed length of a frame in seconds.</summary>
		public const float Step = 0.02f;

		/// <summary>
		/// Empties the world: no objects, scenes or assets, time 0, pointer up, the random generator
		/// reseeded and PlayerPrefs read again. The scripts' static fields go back to their first
		/// values, as Unity's reload of the scripts does.
		/// </summary>
		public static void Reset()
		{
			objects.Clear();
			pendingStart.Clear();
			invokes.Clear();
			destroyQueue.Clear();
			levelQueue.Clear();
			scenes.Clear();
			assetFactories.Clear();
			assets.Clear();
			Time.frameCount = 0;
			Input.target = false;
			Input.Set(Vector3.zero, false);
			Input.Set(Vector3.zero, false);
			Random.generator = new System.Random(1);
			PlayerPrefs.values = null;
			Physics.gravity = new Vector3(0, -9.81f, 0);
			Application.loadedLevelName = "";
			RestoreScriptStatics();
		}

		static void RestoreScriptStatics()
		{
			if (scriptStatics != null)
			{
				foreach (KeyValuePair<FieldInfo, object> f in scriptStatics) f.Key.SetValue(null, f.Value);
				return;
			}
			scriptStatics = new List<KeyValuePair<FieldInfo, object>>();
			foreach (string assembly in new[] { "Assembly-CSharp", "Plugins" })
			{
				foreach (Type type in Assembly.Load(assembly).GetTypes())
				{
					if (type.ContainsGenericParameters) continue;
					RuntimeHelpers.RunClassConstructor(type.TypeHandle);
					foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (!f.IsLiteral && !f.IsInitOnly) scriptStatics.Add(new KeyValuePair<FieldInfo, object>(f, f.GetValue(null)));
					}
				}
			}
		}

		/// <summary>A scene: its builder makes its objects when it is loaded.</summary>
		public static void RegisterScene(string name, Action build)
		{
			scenes[name] = build;
		}

		/// <summary>
		/// An asset for Resources.Load. A GameObject made by the factory is a prefab: it is not in the
		/// world, and Instantiate makes a live copy by calling the factory again.
		/// </summary>
		public static void RegisterAsset(string path, Func<Object> factory)
		{
			assetFactories[path] = factory;
		}

		internal static Object LoadAsset(string path)
		{
			Object asset;
			if (assets.TryGetValue(path, out asset)) return asset;
			Func<Object> factory;
			if (!assetFactories.TryGetValue(path, out factory)) return null;
			buildingPrefab++;
			try { asset = factory(); }
			finally { buildingPrefab--; }
			if (asset is GameObject go) go.factory = factory;
			return assets[path] = asset;
		}

		/// <summary>Puts the pointer (screen pixels) and the mouse button; the next frame sees it.</summary>
		public static void SetPointer(Vector3 screenPosition, bool down)
		{
			Input.mousePosition = screenPosition;
			Input.target = down;
		}

		public static void Run(float seconds)
		{
			for (int i = 0; i < Math.Round(seconds / Step); i++) Frame();
		}

		/// <summary>
		/// One frame: pending Starts, FixedUpdate, Update, due Invokes, animation and sound time, then
		/// the destroys and level loads asked for during the frame.
		/// </summary>
		public static void Frame()
		{
			Time.frameCount++;
			Input.Set(Input.mousePosition, Input.target);
			bool starts = true;
			while (starts && pendingStart.Count > 0)
			{
				MonoBehaviour[] starting = pendingStart.ToArray();
				pendingStart.Clear();
				starts = false;
				foreach (MonoBehaviour b in starting)
				{
					if (b.destroyed) continue;
					if (!b.enabled) { pendingStart.Add(b); continue; }
					b.started = starts = true;
					Call(b, "Start", null);
				}
			}
			Broadcast("FixedUpdate");
			Broadcast("Update");
			RunInvokes();
			foreach (Object o in Object.FindObjectsOfType(typeof(Animation))) ((Animation)o).Tick(Step);
			foreach (Object o in Object.FindObjectsOfType(typeof(AudioSource))) ((AudioSource)o).Tick(Step);
			Object[] dead = destroyQueue.ToArray();
			destroyQueue.Clear();
			foreach (Object o in dead) Object.DestroyImmediate(o);
			LoadLevels();
		}

		static void Broadcast(string message)
		{
			foreach (GameObject go in objects.ToArray())
			{
				foreach (Component c in go.components.ToArray())
				{
					if (c is MonoBehaviour b && b.started && b.enabled && !b.destroyed) Call(b, message, null);
				}
			}
		}

		static void RunInvokes()
		{
			List<Pending> due = invokes.FindAll(p => p.due <= Time.time + 1e-3f);
			due.Sort((a, b) => a.due != b.due ? a.due.CompareTo(b.due) : a.order.CompareTo(b.order));
			invokes.RemoveAll(p => due.Contains(p));
			foreach (Pending p in due)
			{
				if (!p.cancelled && !p.target.destroyed) Call(p.target, p.method, null);
			}
			invokes.RemoveAll(p => p.cancelled || p.target.destroyed);
		}

		static void LoadLevels()
		{
			KeyValuePair<string, bool>[] loads = levelQueue.ToArray();
			levelQueue.Clear();
			foreach (KeyValuePair<string, bool> load in loads)
			{
				Action build;
				if (!scenes.TryGetValue(load.Key, out build))
				{
					Debug.LogError("Level '" + load.Key + "' couldn't be loaded: it is not in this build");
					continue;
				}
				if (!load.Value)
				{
					foreach (GameObject go in objects.ToArray())
					{
						if (go.transform.parent == null && !go.keepOnLoad) Object.DestroyImmediate(go);
					}
					Application.loadedLevelName = load.Key;
				}
				Output("[scene] " + (load.Value ? "added " : "loaded ") + load.Key);
				BeginBatch();
				build();
				EndBatch();
			}
		}

		internal static void BeginBatch()
		{
			batchDepth++;
		}

		/// <summary>Awake and OnEnable run once the whole scene or prefab copy is built, as a scene load does.</summary>
		internal static void EndBatch()
		{
			if (--batchDepth > 0) return;
			Component[] added = batch.ToArray();
			batch.Clear();
			foreach (Component c in added) Wake(c);
		}

		internal static void Added(Component c)
		{
			if (batchDepth > 0) batch.Add(c);
			else Wake(c);
		}

		static void Wake(Component c)
		{
			if (c.destroyed) return;
			if (c is Animation a && a.playAutomatically && a.clip != null) a.Play();
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null) return;
			b.awake = true;
			Call(b, "Awake", null);
			if (b.enabled) Call(b, "OnEnable", null);
			pendingStart.Add(b);
		}

		internal static void DestroyObject(GameObject go)
		{
			foreach (Transform child in go.transform.children.ToArray()) DestroyObject(child.gameObject);
			foreach (Component c in go.components.ToArray()) DestroyComponent(c);
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
			objects.Remove(go);
			go.destroyed = true;
		}

		internal static void DestroyComponent(Component c)
		{
			if (c is MonoBehaviour b && b.awake) Call(b, "OnDestroy", null);
			c.gameObject.components.Remove(c);
			c.destroyed = true;
		}

		/// <summary>
		/// Calls the named method of the script, with the value where it takes one. An exception is
		/// logged and the frame goes on, as in Unity. Returns whether the script has the method.
		/// </summary>
		internal static bool Call(MonoBehaviour b, string name, object value)
		{
			MethodInfo m = FindMethod(b.GetType(), name);
			if (m == null) return false;
			try
			{
				m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { value });
			}
			catch (Exception e)
			{
				Exception inner = e.InnerException ?? e;
				Debug.LogError(inner.GetType().Name + ": " + inner.Message + " in " + b.GetType().Name + "." + name + "\n" + string.Join("\n", (inner.StackTrace ?? "").Split('\n'), 0, 2));
			}
			return true;
		}

		static MethodInfo FindMethod(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo candidate in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (candidate.Name == name && candidate.GetParameters().Length <= 1) { m = candidate; break; }
				}
			}
			return methods[key] = m;
		}
	}
}
