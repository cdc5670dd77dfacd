using UnityEngine;

[System.Serializable]
public class LevelUpStatueWing : MonoBehaviour {

	// z angle of the wing when raised (negative on the right wing)
	public float raisedAngle = 30;

	public virtual void BecomeTeal() {
		SetColor(new Color(0.3f, 0.88f, 0.82f));
	}

	public virtual void BecomeGreen() {
		SetColor(new Color(0.3f, 0.85f, 0.3f));
	}

	public virtual void BecomePurple() {
		SetColor(new Color(0.7f, 0.35f, 0.95f));
	}

	public virtual void BecomeGrey() {
		SetColor(new Color(0.5f, 0.5f, 0.5f));
	}

	public virtual void Raise() {
		SetAngle(raisedAngle);
	}

	public virtual void Lower() {
		SetAngle(0);
	}

	// A short beat of the wings: down for a moment, then up again.
	public virtual void QuickFlap() {
		SetAngle(raisedAngle * 0.5f);
		Invoke("Raise", 0.1f);
	}

	void SetAngle(float z) {
		Vector3 angles = transform.localEulerAngles;
		angles.z = z;
		transform.localEulerAngles = angles;
	}

	void SetColor(Color color) {
		SpriteRenderer sprite = GetComponent(typeof(SpriteRenderer)) as SpriteRenderer;
		if (sprite) sprite.color = color;
	}
}
