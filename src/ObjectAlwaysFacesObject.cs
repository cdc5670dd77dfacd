using UnityEngine;

// Turns the object (by the sign of its x scale) towards targetObject.
[System.Serializable]
public class ObjectAlwaysFacesObject : MonoBehaviour {

	public GameObject targetObject;

	public virtual void Update() {
		// With no target, the object keeps its current facing.
		if (!targetObject) return;
		Vector3 scale = transform.localScale;
		// A target at the same x counts as to the right.
		scale.x = Mathf.Abs(scale.x) * ((targetObject.transform.position.x < transform.position.x) ? -1 : 1);
		transform.localScale = scale;
	}
}
