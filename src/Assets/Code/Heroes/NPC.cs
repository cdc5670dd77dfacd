using UnityEngine;

[System.Serializable]
public class NPC : MonoBehaviour {

	// shown as "Talk to <npcName>" and in the combat log
	public string npcName;
	public Conversation conversation;
	public TalkingPoint talkingPoint;

	public virtual ConversationSentence CreateSentence(int vocalPlays, string words) {
		ConversationSentence sentence = new ConversationSentence();
		sentence.vocalPlays = vocalPlays;
		sentence.words = words;
		sentence.talkingPoint = talkingPoint;
		return sentence;
	}
}
