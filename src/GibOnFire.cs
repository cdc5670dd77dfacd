using UnityEngine;

[System.Serializable]
public class GibOnFire : MonoBehaviour {

	[System.NonSerialized]
	public static Color charredColor = new Color(0.25f, 0.22f, 0.2f, 1);

	public ParticleSystem ps;

	public virtual void Engulf() {
		// Activates the object too, so a gib that was switched off can still catch fire.
		gameObject.SetActive(true);
		if (ps) {
			ps.enableEmission = true;
		}
	}

	// The flames stop being fed; what is already burning fades out before the object goes.
	public virtual void InvokeDestroy() {
		if (ps) {
			ps.enableEmission = false;
		}
		Destroy(gameObject, 2);
	}
}
