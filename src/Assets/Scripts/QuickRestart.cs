using UnityEngine;

// Marker on the DontDestroyOnLoad "QUICK_RESTART" object: the next game starts at once,
// with this many kittens already sacrificed.
[System.Serializable]
public class QuickRestart : MonoBehaviour {
	public int kittensToKill;
}
