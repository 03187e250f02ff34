using UnityEngine;
using System.Collections;

public class CameraShake : MonoBehaviour {

    private Vector3 myLocalPosition = Vector3.zero;
 
	// Use this for initialization
	void Start () {
        // The rest position is captured once. Every shake returns here.
        myLocalPosition = transform.localPosition;
	}

    public void PlayCameraShake()
    {
        // The rest position is restored before restarting, so an interrupted shake leaves no
        // leftover offset.
        transform.localPosition = myLocalPosition;

        StopAllCoroutines();
        StartCoroutine(CameraShakeProcess(2.0f, 1.0f));
    }

    private IEnumerator CameraShakeProcess(float shakeTime, float shakeSense)
    {
        var elapsedTime = 0.0f;
        while (elapsedTime < shakeTime)
        {
            elapsedTime += Time.deltaTime;
            var pos = Vector3.zero;
            pos.x = Random.Range(-shakeSense, shakeSense);
            pos.y = Random.Range(-shakeSense, shakeSense);
            pos.z = Random.Range(-shakeSense, shakeSense);

            // Each frame takes a new offset of up to 1 unit per axis from the rest position, for 2
            // seconds. The final line snaps the camera back.
            transform.localPosition = myLocalPosition + pos;

            yield return new WaitForEndOfFrame();
        }

        transform.localPosition = myLocalPosition;
    }
}
