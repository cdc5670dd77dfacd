/*
 * An elevator door that blocks and shows itself when closed, and lets things through and hides
 * when open. The Init methods set the state silently; Open and Close also play the door sound when
 * playSound is on.
 */
using UnityEngine;

[System.Serializable]
public class ElevatorDoor : MonoBehaviour {

	public bool playSound = true;
	public bool isOpen;
	public AudioSource doorSound;

	public virtual void InitOpen() {
		SetOpen(true);
	}

	public virtual void InitClosed() {
		SetOpen(false);
	}

	public virtual void Open() {
		SetOpen(true);
		if (playSound && doorSound) doorSound.Play();
	}

	public virtual void Close() {
		SetOpen(false);
		if (playSound && doorSound) doorSound.Play();
	}

	void SetOpen(bool open) {
		isOpen = open;
		BoxCollider2D blocker = GetComponent(typeof(BoxCollider2D)) as BoxCollider2D;
		if (blocker) blocker.enabled = !open;
		SpriteRenderer sprite = GetComponent(typeof(SpriteRenderer)) as SpriteRenderer;
		if (sprite) sprite.enabled = !open;
	}
}
