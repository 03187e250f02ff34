// Stand-in for Unity's player settings and services: Application (an Android phone in Korean),
// Time, Input, Debug, Random, Screen and QualitySettings.
using System;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform { Android }

	public enum SystemLanguage { ChineseSimplified, ChineseTraditional, English, Japanese, Korean }

	public enum KeyCode { Escape }

	public static class Application
	{
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

		/// <summary>Korean unless the host sets another.</summary>
		public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.Korean;

		/// <summary>The folder for saves and PlayerPrefs; the host sets it.</summary>
		public static string persistentDataPath { get; set; } = Path.Combine(Directory.GetCurrentDirectory(), "persistentData");

		public static int targetFrameRate { get; set; } = -1;

		public static string bundleIdentifier { get { return "com.example.game"; } }

		/// <summary>Only the first scene is ever loaded here.</summary>
		public static int loadedLevel { get { return 0; } }

		/// <summary>No scene files exist: the request is recorded in Host.RequestedLevels.</summary>
		public static void LoadLevelAdditive(string name)
		{
			Debug.Log("[Application] LoadLevelAdditive : " + name);
			Host.RequestedLevels.Add(name);
		}

		public static void OpenURL(string url) { Debug.Log("[Application] OpenURL : " + url); }

		public static void CaptureScreenshot(string filename) { Debug.Log("[Application] CaptureScreenshot : " + filename); }
	}

	public static class Time
	{
		internal static double clock;

		public static float time { get { return (float)clock; } }
		public static float deltaTime { get; internal set; }
	}

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) { return Host.keys.Contains(key); }
	}

	public static class Debug
	{
		/// <summary>False, as in a release build, unless a test sets it.</summary>
		public static bool isDebugBuild { get; set; }

		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("[Warning] " + message); }
		public static void LogError(object message) { Console.WriteLine("[Error] " + message); }
	}

	public static class Random
	{
		static readonly System.Random rng = new System.Random();

		/// <summary>max is left out.</summary>
		public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }

		public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Screen
	{
		public static int width { get { return 720; } }
		public static int height { get { return 1280; } }
		public static int sleepTimeout { get; set; }
	}

	public static class QualitySettings
	{
		public static int vSyncCount { get; set; }
	}
}
