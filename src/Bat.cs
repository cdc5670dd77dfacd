using UnityEngine;

[System.Serializable]
public class Bat : MonoBehaviour {
	public AudioClip squeal;
}
