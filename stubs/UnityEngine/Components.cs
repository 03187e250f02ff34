// Stand-in for Unity's built-in components and immediate GUI: Collider, Camera, Animation,
// AudioSource, GUI and GUILayout (a button answers true in the frame the host clicked its label).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Behaviour { }

	public class Camera : Behaviour
	{
		/// <summary>The first active camera.</summary>
		public static Camera main { get { return Object.FindObjectOfType<Camera>(); } }
	}

	public class AudioSource : Behaviour
	{
		public bool loop;
	}

	public class AnimationClip : Object
	{
		public float length;
	}

	public class AnimationState
	{
		public float normalizedTime;
		public float speed = 1;
	}

	/// <summary>Nothing is animated; the clip is blank.</summary>
	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationClip clip = new AnimationClip();

		public AnimationState this[string name]
		{
			get
			{
				if (!states.ContainsKey(name)) states[name] = new AnimationState();
				return states[name];
			}
		}

		public bool Play() { return true; }
		public void Stop() { }
		public void Rewind() { foreach (AnimationState s in states.Values) s.normalizedTime = 0; }
		public void Sample() { }
	}

	public sealed class GUILayoutOption { }

	public static class GUI
	{
		public static bool Button(Rect position, string text) { return Host.clicks.Contains(text); }
	}

	public static class GUILayout
	{
		public static void BeginArea(Rect screenRect) { }
		public static void EndArea() { }
		public static bool Button(string text, params GUILayoutOption[] options) { return Host.clicks.Contains(text); }
		public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }
	}
}
