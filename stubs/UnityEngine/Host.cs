// Stand-in for the Unity player's side that the host drives: the frame loop on a fixed clock,
// key presses and GUI clicks for the next frame, the levels asked for, and the exceptions the
// scripts threw.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Host
	{
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		internal static readonly HashSet<string> clicks = new HashSet<string>();

		/// <summary>Levels passed to Application.LoadLevelAdditive, in order.</summary>
		public static readonly List<string> RequestedLevels = new List<string>();

		/// <summary>Exceptions thrown by messages and coroutines; Unity logs them and goes on.</summary>
		public static readonly List<Exception> Exceptions = new List<Exception>();

		/// <summary>Runs frames at 1 / targetFrameRate (30 fps when unset) for the given game time,
		/// one frame at least.</summary>
		public static void Run(float seconds)
		{
			do
			{
				float dt = 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 30);
				Time.deltaTime = dt;
				Time.clock += dt;
				Scene.RunFrame();
				keys.Clear();
				clicks.Clear();
				seconds -= dt;
			}
			while (seconds > 1e-4f);
		}

		/// <summary>GetKeyDown answers true for this key during the next frame.</summary>
		public static void PressKey(KeyCode key) { keys.Add(key); }

		/// <summary>The GUI button with this label answers true during the next frame.</summary>
		public static void ClickGUI(string label) { clicks.Add(label); }

		/// <summary>Destroys every object and forgets the clock, as a fresh player start.</summary>
		public static void Reset()
		{
			for (int pass = 0; pass < 5 && Scene.objects.Count > 0; pass++)
			{
				foreach (GameObject go in Scene.objects.ToArray())
				{
					if (go && go.transform.parent == null) Object.DestroyImmediate(go);
				}
			}
			Scene.coroutines.Clear();
			Scene.pendingDestroy.Clear();
			Time.clock = 0;
			RequestedLevels.Clear();
			Exceptions.Clear();
		}

		internal static void Report(Exception e)
		{
			Exceptions.Add(e);
			Debug.LogError(e);
		}
	}
}
