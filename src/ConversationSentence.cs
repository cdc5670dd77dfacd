using UnityEngine;

// One line of an NPC conversation: who says it, what, and what happens once it has been read.
[System.Serializable]
public class ConversationSentence
{
	/// <summary>
	/// With 0 plays or no vocalSource on the talking point, the sentence is silent.
	/// </summary>
	public int vocalPlays;
	public string words;
	public TalkingPoint talkingPoint;
	public GameObject lookAtTarget;
	public ConversationEvent @event;
}
