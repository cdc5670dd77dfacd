/*
 * An icon flash whose Execute calls the inherited Flash with 0.5.
 */
using System;
using UnityEngine;

[Serializable]
public class IconGlow : GUITextureFlash {

	public virtual void Execute() {
		Flash(0.5f);
	}
}
