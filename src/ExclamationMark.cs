using UnityEngine;

[System.Serializable]
public class ExclamationMark : MonoBehaviour {

	public TalkingPoint talkingPoint;

	// Floats above the speaker it belongs to.
	public virtual void LateUpdate() {
		// Uses the same 0.2 offset as Conversation.CheckForImportance. The mark stays put once
		// talkingPoint is gone.
		if (talkingPoint) transform.position = talkingPoint.transform.position + new Vector3(0, 0.2f, 0);
	}
}
