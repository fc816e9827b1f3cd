using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is one world: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from the stand-in's reset, with a fresh temp persistentDataPath and the log
/// collected.
/// </summary>
public abstract class GameTest
{
	protected readonly List<string> log = new List<string>();

	protected GameTest()
	{
		Host.DataPath = Path.Combine(Path.GetTempPath(), "hospital-test-" + Guid.NewGuid().ToString("N"));
		Host.Reset();
		Host.Output = log.Add;
	}

	/// <summary>The hospital, as the start loads it.</summary>
	protected void StartGame()
	{
		Game.Start();
	}

	protected void Play(params string[] commands)
	{
		foreach (string c in commands) Assert.True(Game.Do(c), c);
	}

	protected T Find<T>(string name) where T : Component
	{
		GameObject go = GameObject.Find(name);
		return go == null ? null : go.GetComponent<T>();
	}

	protected void AssertLogged(string line)
	{
		Assert.Contains(line, log);
	}

	/// <summary>How many times that line was logged.</summary>
	protected int Count(string line)
	{
		return log.FindAll(l => l == line).Count;
	}
}
