/*
 * Enable flashes this overlay for one second through GUITextureFlash.
 */
using System;
using UnityEngine;

[Serializable]
public class BloodOverlay : GUITextureFlash {

	public virtual void Enable() {
		Flash(1f);
	}
}
