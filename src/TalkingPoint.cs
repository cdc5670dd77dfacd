using UnityEngine;

// The point on an NPC where its speech bubble and exclamation mark appear; holds the NPC's voice.
[System.Serializable]
public class TalkingPoint : MonoBehaviour {
	/// <summary>
	/// The object the owning character turns to face while this point speaks.
	/// </summary>
	public GameObject lookAtTarget;
	public AudioSource vocalSource;
}
