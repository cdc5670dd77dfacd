using UnityEngine;

[System.Serializable]
public class Gib : MonoBehaviour {

	// A gib that only sits as scenery: its blood and fire particles go.
	public virtual void DestroyParticleSystems() {
		// The true argument also finds particle systems on inactive children.
		Component[] systems = GetComponentsInChildren(typeof(ParticleSystem), true);
		for (int i = 0; i < systems.Length; i++) {
			Destroy(systems[i].gameObject);
		}
	}
}
