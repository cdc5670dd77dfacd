/*
 * Turns the object's GUITexture black while keeping its alpha, and does nothing without one.
 */
using System;
using UnityEngine;

[Serializable]
public class HeroCollectablesInstructions : MonoBehaviour {

	public virtual void ChangeBackgroundFromBlueToBlack() {
		GUITexture background = GetComponent<GUITexture>();
		if (!background) return;
		background.color = new Color(0, 0, 0, background.color.a);
	}
}
