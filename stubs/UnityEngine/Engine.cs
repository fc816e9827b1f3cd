// A stand-in for Unity (the host engine, not rebuilt here): time, input, scenes, resources,
// preferences and logging, as the scripts call them.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		internal static int frameCount;

		/// <summary>Each frame is one fixed step, so a run repeats exactly.</summary>
		public static float time { get { return frameCount * Host.Step; } }
		public static float deltaTime { get { return Host.Step; } }
		public static float fixedDeltaTime { get { return Host.Step; } }
	}

	public static class Input
	{
		internal static bool target, held, down, up;

		public static Vector3 mousePosition;
		public static bool multiTouchEnabled = true;

		internal static void Set(Vector3 position, bool pressed)
		{
			mousePosition = position;
			down = pressed && !held;
			up = !pressed && held;
			held = pressed;
		}

		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
	}

	public static class Screen
	{
		public static int width { get { return 1024; } }
		public static int height { get { return 768; } }
	}

	public static class Application
	{
		/// <summary>The host's folder, made where it is missing, as Unity's always exists.</summary>
		public static string persistentDataPath
		{
			get
			{
				Directory.CreateDirectory(Host.DataPath);
				return Host.DataPath;
			}
		}
		public static SystemLanguage systemLanguage { get { return Host.Language; } }
		public static string loadedLevelName { get; internal set; }

		/// <summary>True from a load's request until it happens at the end of the frame.</summary>
		public static bool isLoadingLevel { get { return Host.levelQueue.Count > 0; } }

		/// <summary>Replaces every object not kept by DontDestroyOnLoad with the scene, at the end of the frame.</summary>
		public static void LoadLevel(string name)
		{
			Host.levelQueue.Add(new KeyValuePair<string, bool>(name, false));
		}

		public static void LoadLevelAdditive(string name)
		{
			Host.levelQueue.Add(new KeyValuePair<string, bool>(name, true));
		}

		/// <summary>There is no browser: the page is logged.</summary>
		public static void OpenURL(string url)
		{
			Host.Output("[browser] " + url);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Host.Output(message == null ? "Null" : message.ToString());
		}

		public static void LogError(object message)
		{
			Host.Output("ERROR: " + message);
		}
	}

	public static class Resources
	{
		/// <summary>The asset the host registered under that path, or null.</summary>
		public static Object Load(string path)
		{
			return Host.LoadAsset(path);
		}
	}

	/// <summary>Kept in a file under persistentDataPath.</summary>
	public static class PlayerPrefs
	{
		internal static Dictionary<string, string> values;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		static Dictionary<string, string> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, string>();
				if (File.Exists(FilePath))
				{
					foreach (string line in File.ReadAllLines(FilePath))
					{
						string[] kv = line.Split('\t');
						values[Uri.UnescapeDataString(kv[0])] = Uri.UnescapeDataString(kv[1]);
					}
				}
				return values;
			}
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static string GetString(string key) { return GetString(key, ""); }
		public static void SetInt(string key, int value) { Values[key] = value.ToString(); }
		public static void SetString(string key, string value) { Values[key] = value; }
		public static void DeleteAll() { Values.Clear(); }

		public static int GetInt(string key, int defaultValue)
		{
			int i;
			return HasKey(key) && int.TryParse(Values[key], out i) ? i : defaultValue;
		}

		public static string GetString(string key, string defaultValue)
		{
			return HasKey(key) ? Values[key] : defaultValue;
		}

		public static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> kv in Values) lines.Add(Uri.EscapeDataString(kv.Key) + "\t" + Uri.EscapeDataString(kv.Value));
			File.WriteAllLines(FilePath, lines);
		}
	}

	public enum SystemLanguage { English, German, French, Spanish, Italian, Finnish, Swedish, Japanese, Chinese, Unknown }

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	/// <summary>A plain marker.</summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public RequireComponent(Type type) { }
	}

	/// <summary>A plain marker.</summary>
	public class ExecuteInEditMode : Attribute { }
}
