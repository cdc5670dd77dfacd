using UnityEngine;

// Turns the object (by the sign of its x scale) towards the nearest hero it can see.
[System.Serializable]
public class ObjectAlwaysFacesHero : MonoBehaviour {

	public bool requireLineOfSight = true;

	public virtual void Update() {
		Hero nearest = null;
		float nearestDistance = 0;
		foreach (Hero hero in GameInfo.global.heroes) {
			if (!hero || !hero.isAlive) continue;
			if (requireLineOfSight && !hero.IsInViewFromPosition(transform.position)) continue;
			float distance = Vector3.Distance(hero.transform.position, transform.position);
			// The first visible living hero becomes the nearest. On a tie the earlier hero in the
			// list wins.
			if (!nearest || distance < nearestDistance) {
				nearest = hero;
				nearestDistance = distance;
			}
		}
		// With no hero in view, the object keeps its current facing.
		if (!nearest) return;
		Vector3 scale = transform.localScale;
		// Only the sign changes, and a hero at the same x counts as to the right.
		scale.x = Mathf.Abs(scale.x) * ((nearest.transform.position.x < transform.position.x) ? -1 : 1);
		transform.localScale = scale;
	}
}
