using UnityEngine;
using System.Collections.Generic;

// A cutscene holds the heroes while it runs: its lines play in turn, each in its speaker's
// conversation, then it ends.
[System.Serializable]
public class CutsceneController : MonoBehaviour {

	public bool isRunning;
	public Hero hero;
	public List<Conversation> speakers = new List<Conversation>();
	public List<ConversationSentence> lines = new List<ConversationSentence>();
	public Conversation conversation;

	public virtual void StartScene(Hero newHero) {
		hero = newHero;
		isRunning = true;
		foreach (Hero h in hero.ui.gameInfo.heroes) h.cutsceneController = this;
	}

	public virtual void Say(Conversation speaker, ConversationSentence line) {
		speakers.Add(speaker);
		lines.Add(line);
	}

	// the next speaker's lines start once the last conversation has disabled itself
	public virtual void Update() {
		if (!isRunning || conversation && conversation.enabled) return;
		if (lines.Count == 0) {
			EndScene();
			return;
		}
		conversation = speakers[0];
		conversation.sentences.Clear();
		conversation.nextSentence = 0;
		while (lines.Count > 0 && speakers[0] == conversation) {
			conversation.sentences.Add(lines[0]);
			speakers.RemoveAt(0);
			lines.RemoveAt(0);
		}
		conversation.gameObject.SetActive(true);
		conversation.hero = hero;
		hero.currentConversation = conversation;
		conversation.enabled = true;
		conversation.Advance();
	}

	public virtual void EndScene() {
		isRunning = false;
		conversation = null;
		foreach (Hero h in hero.ui.gameInfo.heroes) if (h.cutsceneController == this) h.cutsceneController = null;
	}
}
