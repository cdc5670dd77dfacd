/*
 * Shows the current room name in large text for 3 seconds. Show copies the text from the HUD's
 * room name, and Update hides it once the time is up.
 */
using System;
using UnityEngine;

[Serializable]
public class BigRoomText : MonoBehaviour {
	public bool isShowing;
	public float hideTime;

	public virtual void Show() {
		Hero hero = Hero.GetHero();
		GUIText t = GetComponent<GUIText>();
		if (t && hero) t.text = hero.ui.roomName.GetComponent<GUIText>().text;
		gameObject.SetActive(true);
		isShowing = true;
		hideTime = Time.time + 3;
	}

	public virtual void Hide() {
		isShowing = false;
		gameObject.SetActive(false);
	}

	public virtual void Update() {
		if (isShowing && Time.time >= hideTime) Hide();
	}
}
