/*
 * Widens a bar texture as the RoomCreator's steps advance; Hide drops the creator and deactivates
 * the bar's object.
 */
using System;
using UnityEngine;

[Serializable]
public class LoadingBar : MonoBehaviour {
	public RoomCreator roomCreator;
	public GUITexture bar;
	public float fullWidth = 200;

	public virtual void SetBarSize() {
		if (!gameObject.activeSelf) gameObject.SetActive(true);
		float percentage = 0;
		// Step 30 of 120 gives 0.25, a 50-pixel bar; no creator or zero totalSteps leaves it
		// empty.
		if (roomCreator && roomCreator.totalSteps > 0) percentage = Mathf.Clamp01(roomCreator.step * 1f / roomCreator.totalSteps);
		if (!bar) return;
		Rect inset = bar.pixelInset;
		inset.width = fullWidth * percentage;
		bar.pixelInset = inset;
	}

	public virtual void Hide() {
		roomCreator = null;
		gameObject.SetActive(false);
	}
}
