using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class SpriteHitFlasher : MonoBehaviour {
	// Colours of the sprites being flashed right now, shared by all flashers, so that nested flashers (hero and its outfit) never take a flashed colour for the real one.
	[NonSerialized]
	static Dictionary<SpriteRenderer,Color> originalColors=new Dictionary<SpriteRenderer,Color>();
	public List<SpriteRenderer> spriteRenderers=new List<SpriteRenderer>();
	public float endTime;

	public virtual void FlashSprites() {
		spriteRenderers.Clear();
		foreach (Component c in GetComponentsInChildren(typeof(SpriteRenderer))) {
			SpriteRenderer s=c as SpriteRenderer;
			if (!originalColors.ContainsKey(s)) originalColors[s]=s.color;
			s.color=new Color(1,0.2f,0.2f,s.color.a);
			spriteRenderers.Add(s);
		}
		endTime=Time.time+0.1f;
		enabled=true;
	}

	public virtual void Update() {
		if (Time.time<endTime) return;
		foreach (SpriteRenderer s in spriteRenderers) {
			if (!originalColors.ContainsKey(s)) continue;
			if (s) s.color=originalColors[s];
			originalColors.Remove(s);
		}
		spriteRenderers.Clear();
		enabled=false;
	}
}
