/*
 * Keeps the soul and coin counters in a row after the key text on this object. Each static updater
 * sets its text and then lays out the row again, so every counter starts 20 px after the right
 * edge of the one before it.
 */
using System;
using UnityEngine;

[Serializable]
public class HeroCollectablesText : MonoBehaviour {
	public GUIText soulText;
	public GUIText coinText;
	public GUIText instructionsText;

	public static void UpdateSoulText(Hero hero) {
		HeroCollectablesText c=hero.ui.collectablesText;
		c.soulText.text=hero.souls+" / "+hero.maxSouls;
		c.UpdateSizes();
	}

	public static void UpdateCoinText(Hero hero) {
		HeroCollectablesText c=hero.ui.collectablesText;
		c.coinText.text=""+hero.coins;
		c.UpdateSizes();
	}

	public virtual void SetInstructionText(string text) {
		instructionsText.text=text;
		if (!instructionsText.gameObject.activeSelf) instructionsText.gameObject.SetActive(true);
	}

	public virtual void UpdateSizes() {
		GUIText keyText=GetComponent<GUIText>();
		// Key text's left offset plus its on-screen width plus a 20 px gap.
		float x=keyText.pixelOffset.x+keyText.GetScreenRect().width+20;
		Vector2 offset=soulText.pixelOffset;
		offset.x=x;
		soulText.pixelOffset=offset;
		x+=soulText.GetScreenRect().width+20;
		offset=coinText.pixelOffset;
		offset.x=x;
		coinText.pixelOffset=offset;
	}
}
