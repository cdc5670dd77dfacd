using UnityEngine;

// A blood splat or scorch mark. It joins the current room's decals, which keeps at most
// LevelCreator.decalLimit of them: the oldest are faded out.
[System.Serializable]
public class Decal : MonoBehaviour {

	public float fadeOutDuration = 1;
	public bool isFadingOut;

	public virtual void Start() {
		LevelCreator lc = LevelCreator.GetLevelCreator();
		if (lc && lc.currentLevelContainer) {
			LevelCreatorRoom room = lc.currentLevelContainer.GetComponent(typeof(LevelCreatorRoom)) as LevelCreatorRoom;
			if (room) room.decals.Add(this);
		}
	}

	public virtual void FadeOut() {
		isFadingOut = true;
	}

	public virtual void Update() {
		if (!isFadingOut) return;
		SpriteRenderer sprite = GetComponent(typeof(SpriteRenderer)) as SpriteRenderer;
		if (sprite) {
			Color color = sprite.color;
			color.a -= Time.deltaTime / fadeOutDuration;
			sprite.color = color;
			if (color.a > 0) return;
		}
		Destroy(gameObject);
	}
}
