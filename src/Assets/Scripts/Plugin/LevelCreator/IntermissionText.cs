/*
 * Shows a line of GUIText, then deactivates its own GameObject three seconds later.
 */
using System;
using UnityEngine;

[Serializable]
public class IntermissionText : MonoBehaviour {
	public float hideTime;

	public virtual void ShowText(string text) {
		GetComponent<GUIText>().text = text;
		gameObject.SetActive(true);
		// Calling again before it hides restarts the three seconds.
		hideTime = Time.time + 3;
	}

	public virtual void Update() {
		if (Time.time >= hideTime) gameObject.SetActive(false);
	}
}
