using UnityEngine;

[System.Serializable]
public class Bat : MonoBehaviour {
	public AudioClip squeal;

	//named as the combat log and the floating texts call it, as the other monster types do.
	public virtual void Awake() {
		gameObject.name = "Bat";
	}
}
