// Does the engine's part of the game's start: one persistent object with FileC and UtilityC, the
// scene named on the command line (Map by default), a few seconds of frames, then every non-empty
// Text of the scene with its path. PlayerPrefs are saved on quit, as the engine does.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

string scene = args.Length > 0 ? args[0] : "Map";
GameObject game = new GameObject("Game");
game.AddComponent<FileC>();
game.AddComponent<UtilityC>();
SceneManager.LoadScene(scene);
EngineHost.Run(3);
foreach (GameObject root in EngineHost.Roots.Where(r => r != game))
{
	foreach (Text text in root.GetComponentsInChildren<Text>().Where(t => !string.IsNullOrEmpty(t.text)))
	{
		string path = text.name;
		for (Transform t = text.transform.parent; t != null; t = t.parent) path = t.name + "/" + path;
		Console.WriteLine(path + ": " + text.text);
	}
}
foreach (Exception e in EngineHost.errors) Console.Error.WriteLine("error: " + e.Message);
PlayerPrefs.Save();
