using UnityEngine;

public class ActiveGameObject : MonoBehaviour {

	public GameObject go;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// When go is not set, the component's own GameObject is used.
	/// </summary>
	public void SetActive() {
		if(!go) go = this.gameObject;
		this.go.SetActive(true);
	}
	public void SetInactive() {
		if(!go) go = this.gameObject;
		this.go.SetActive(false);
	}
}
