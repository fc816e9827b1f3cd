using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The start: does Unity's part. It registers the scenes and assets, loads the hospital scene of
/// this version, runs frames, and plays the touches typed on standard input, one command a line.
/// </summary>
public static class Program
{
	public static void Main()
	{
		string data = Environment.GetEnvironmentVariable("HOSPITAL_DATA");
		if (string.IsNullOrEmpty(data))
		{
			data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "animal-hospital");
		}
		Host.DataPath = data;
		Game.Start();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#")) continue;
			Console.WriteLine("> " + line.Trim());
			Game.Do(line);
		}
	}
}

/// <summary>The host's controls as the start and the tests use them.</summary>
public static class Game
{
	/// <summary>A fresh world with this game's scenes and assets, the hospital loaded.</summary>
	public static void Start()
	{
		Host.Reset();
		Scenes.Register();
		Assets.Register();
		Application.LoadLevel(BackButton.HospitalScene());
		Host.Frame();
	}

	/// <summary>
	/// Plays one command: tap NAME, press NAME, move NAME (the pointer glides there over 10 frames),
	/// release, wait SECONDS. An unknown name or command is reported and skipped. Returns whether it
	/// was played.
	/// </summary>
	public static bool Do(string command)
	{
		string[] words = command.Trim().Split(new[] { ' ' }, 2);
		string arg = words.Length > 1 ? words[1].Trim() : "";
		switch (words[0])
		{
			case "tap":
				if (!Press(arg, true)) return false;
				Host.Frame();
				Host.SetPointer(Input.mousePosition, false);
				Host.Frame();
				return true;
			case "press":
				return Press(arg, true) && Frame();
			case "move":
				Vector3 from = Input.mousePosition;
				if (!Press(arg, Input.GetMouseButton(0))) return false;
				Vector3 to = Input.mousePosition;
				for (int i = 1; i <= 10; i++)
				{
					Host.SetPointer(Vector3.Lerp(from, to, i / 10f), Input.GetMouseButton(0));
					Host.Frame();
				}
				return true;
			case "release":
				Host.SetPointer(Input.mousePosition, false);
				return Frame();
			case "wait":
				float seconds;
				if (!float.TryParse(arg, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out seconds))
				{
					Console.WriteLine("wait takes a number of seconds: " + command);
					return false;
				}
				Host.Run(seconds);
				return true;
		}
		Console.WriteLine("unknown command: " + command);
		return false;
	}

	static bool Frame()
	{
		Host.Frame();
		return true;
	}

	/// <summary>Puts the pointer on the named object (its collider's centre) as the main camera sees it.</summary>
	static bool Press(string name, bool down)
	{
		GameObject target = GameObject.Find(name);
		if (target == null || Camera.main == null)
		{
			Console.WriteLine("no such object: " + name);
			return false;
		}
		Vector3 point = target.collider != null ? target.collider.bounds.center : target.transform.position;
		Host.SetPointer(Camera.main.WorldToScreenPoint(point), down);
		return true;
	}
}
