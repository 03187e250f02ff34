using UnityEngine;
using FenbeNia;

public class AudioControl : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void PlayAudio(string audioID)
	{
		// overlap is left at true, so the clip plays even if it is already playing.
		UIManager.AudioPlay(audioID);
	}
}
