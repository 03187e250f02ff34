using UnityEngine;
using FenbeNia;

public class ResetToBeginningComponents : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	/// <summary>
	/// Restarts every tweener from the start each time the object is enabled.
	/// </summary>
	void OnEnable() {
		UITweener[] tweeners = GetComponents<UITweener>();
		
		foreach (UITweener comp in tweeners) {
			comp.ResetToBeginning();
			comp.PlayForward();
		}
	}
}
