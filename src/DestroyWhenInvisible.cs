/*
 * Destroys its GameObject once its renderer is no longer seen by any camera.
 */
using UnityEngine;

[System.Serializable]
public class DestroyWhenInvisible : MonoBehaviour {

	public virtual void OnBecameInvisible() {
		Destroy(gameObject);
	}
}
