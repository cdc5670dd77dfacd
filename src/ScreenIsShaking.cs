/*
 * Jitters the camera container for a quarter second after BeginShaking, then disables itself so
 * that LateUpdate stops running until the next shake.
 */
using System;
using UnityEngine;

[Serializable]
public class ScreenIsShaking : MonoBehaviour {

    public float endTime;
    public CameraContainer cameraContainer;

    public new virtual void Start() {
        if ( !cameraContainer ) {
            cameraContainer = (CameraContainer)GameObject.FindGameObjectWithTag("CameraContainer").GetComponent(typeof(CameraContainer));
        }
    }

    public virtual void BeginShaking() {
        // A call made mid-shake moves the deadline forward instead of stacking; a call at 10.1 s
        // ends the shake at 10.35 s.
        endTime = Time.time + 0.25f;
        ((MonoBehaviour)GetComponent(typeof(ScreenIsShaking))).enabled = true;
    }

    public new virtual void LateUpdate() {
        float shakeMagnitude = 0.05f;
        // Paused frames return early, so no offset is added and the component stays enabled until
        // play resumes.
        if ( Time.timeScale <= 0 ) {
			return;
		}
		if ( Time.time <= endTime ) {
            // Each frame adds a new random offset of up to 0.05 units on x and y to the
            // container's position.
            cameraContainer.transform.position += new Vector3(UnityEngine.Random.Range(-shakeMagnitude, shakeMagnitude), UnityEngine.Random.Range(-shakeMagnitude, shakeMagnitude));
        }
        else {
            ((MonoBehaviour)GetComponent(typeof(ScreenIsShaking))).enabled = false;
        }
    }

}
