using UnityEngine;
using FenbeNia;

public class ResetToBeginningComponentSpAni : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Needs a UISpriteAnimation on the same object.
	/// </summary>
	void OnEnable() {
		this.GetComponent<UISpriteAnimation>().ResetToBeginning();
	}
}
