// The test start: the same start as the example (one persistent object with FileC and UtilityC,
// then a scene load), each test in a fresh world and an empty working directory of its own.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
	/// <summary>A fresh world, a new empty working directory, a seeded Random and the persistent game object.</summary>
	public static void Begin(int seed = 1)
	{
		EngineHost.Reset();
		string dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		Directory.SetCurrentDirectory(dir);
		UnityEngine.Random.InitState(seed);
		GameObject game = new GameObject("Game");
		game.AddComponent<FileC>();
		game.AddComponent<UtilityC>();
	}

	/// <summary>Loads a scene as the game does and runs a few frames.</summary>
	public static void Load(string scene, float seconds = 0.2f)
	{
		SceneManager.LoadScene(scene);
		EngineHost.Run(seconds);
	}

	public static void Run(float seconds) { EngineHost.Run(seconds); }

	/// <summary>The component T on the active object at path (GameObject.Find's rules).</summary>
	public static T Get<T>(string path) where T : Component
	{
		GameObject go = GameObject.Find(path);
		Assert.True(go != null, "no active object " + path);
		return go.GetComponent<T>();
	}

	/// <summary>The first active component T in the world.</summary>
	public static T Any<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }

	/// <summary>Taps the button at path, then runs a frame.</summary>
	public static void Click(string path)
	{
		Get<Button>(path).onClick.Invoke();
		EngineHost.Step();
	}

	/// <summary>Every non-empty active Text of the world.</summary>
	public static string[] Texts()
	{
		return EngineHost.Roots.SelectMany(r => r.GetComponentsInChildren<Text>()).Select(t => t.text).Where(s => !string.IsNullOrEmpty(s)).ToArray();
	}
}
