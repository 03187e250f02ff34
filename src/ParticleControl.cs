using UnityEngine;
using FenbeNia;

public class ParticleControl : MonoBehaviour {
    
    public GameObject[] prefab;
    public GameObject parent;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void AddParticle() {
        foreach (var go in prefab) {
            // Each prefab is placed at the parent's local origin. A null parent leaves them at the
            // scene root.
            UIManager.AddChildParticle(parent, go);    
        }
    }
}
