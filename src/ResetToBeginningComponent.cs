using UnityEngine;
using FenbeNia;

public class ResetToBeginningComponent : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Restarts the tween every time the object is enabled.
	/// </summary>
	void OnEnable() {
        Prisalin.TweenResetStart(this.gameObject);
	}
}
