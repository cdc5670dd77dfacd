/*
 * Indicate flashes this texture for half a second via GUITextureFlash.
 */
using System;
using UnityEngine;

[Serializable]
public class DamageIndicator : GUITextureFlash {

	public virtual void Indicate() {
		Flash(0.5f);
	}
}
