// Stand-in for the audio toolkit and the sound device: the AudioController scene singleton records
// what plays and keeps the music / mute flags; no sound is made and every clip is blank.
using System.Collections.Generic;
using UnityEngine;

public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
	public static T Instance { get { return FindObjectOfType<T>(); } }

	public static bool DoesInstanceExist() { return Instance != null; }
}

public class AudioObject
{
	public AudioSource primaryAudioSource = new AudioSource();
}

public class AudioSubItem
{
	public AudioClip Clip = new AudioClip();
}

public class AudioItem
{
	public AudioSubItem[] subItems = { new AudioSubItem() };
}

public class AudioController : SingletonMonoBehaviour<AudioController>
{
	/// <summary>Every audio ID played, in order.</summary>
	public List<string> played = new List<string>();
	public List<string> playing = new List<string>();
	public string music;
	public bool musicEnabled = true;
	public bool soundMuted;
	public bool musicPaused;

	/// <summary>Nothing plays while sound is muted.</summary>
	public static AudioObject Play(string audioID)
	{
		AudioController ac = Instance;
		if (ac == null || ac.soundMuted) return null;
		ac.played.Add(audioID);
		ac.playing.Add(audioID);
		return new AudioObject();
	}

	/// <summary>Nothing plays while music is off.</summary>
	public static AudioObject PlayMusic(string audioID)
	{
		AudioController ac = Instance;
		if (ac == null || !ac.musicEnabled) return null;
		ac.music = audioID;
		ac.played.Add(audioID);
		return new AudioObject();
	}

	public static void Stop(string audioID)
	{
		if (Instance != null) Instance.playing.Remove(audioID);
	}

	public static bool IsPlaying(string audioID)
	{
		return Instance != null && Instance.playing.Contains(audioID);
	}

	public static void EnableMusic(bool b)
	{
		if (Instance == null) return;
		Instance.musicEnabled = b;
		if (!b) Instance.music = null;
	}

	public static bool IsMusicEnabled() { return Instance == null || Instance.musicEnabled; }

	public static void MuteSound(bool b)
	{
		if (Instance != null) Instance.soundMuted = b;
	}

	public static void PauseMusic(float fadeOut)
	{
		if (Instance != null) Instance.musicPaused = true;
	}

	public static void UnpauseMusic(float fadeIn)
	{
		if (Instance != null) Instance.musicPaused = false;
	}

	/// <summary>An item whose one sub-item holds a blank clip.</summary>
	public static AudioItem GetAudioItem(string audioID) { return new AudioItem(); }
}
