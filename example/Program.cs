// The Unity player's part: a phone's settings, scene 0's objects, and the frame loop until the boot
// is done. Run from the project folder, where Assets/Resources lies.
using System;
using System.IO;
using FenbeNia;
using UnityEngine;

public static class Program
{
	public static int Main()
	{
		Application.persistentDataPath = Path.Combine(AppContext.BaseDirectory, "persistentData");
		Directory.CreateDirectory(Application.persistentDataPath);
		Application.systemLanguage = SystemLanguage.Korean;

		// Scene 0 holds the two scene singletons and the UI manager.
		new GameObject("StorageManager").AddComponent<StorageManager>();
		new GameObject("XMLTableManager").AddComponent<XMLTableManager>();
		new GameObject("UIManager").AddComponent<UIManager>();

		Host.Run(6f);

		// The player writes PlayerPrefs on quit.
		PlayerPrefs.Save();
		Debug.Log("Language: " + Localization.language + ", levels requested: " + string.Join(", ", Host.RequestedLevels));
		return 0;
	}
}
