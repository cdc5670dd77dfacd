using UnityEngine;

// On Lady Tallowmere once Mr Bigguns is gone: talking to her plays her mourning lines as a
// cutscene (the heroes can't act), then the component removes itself.
[System.Serializable]
public class LadyTMournsBiggunsCC : CutsceneController {
	public Conversation conversation;

	public override void StartScene(Hero newHero) {
		if (isRunning) return;
		base.StartScene(newHero);
		hero.cutsceneController = this;
		QuestGiver ladyT = (QuestGiver)GetComponent(typeof(QuestGiver));
		if (!conversation) conversation = ladyT.conversation;
		conversation.sentences.Clear();
		conversation.nextSentence = 0;
		conversation.sentences.Add(ladyT.CreateSentence(2, "..."));
		conversation.sentences.Add(ladyT.CreateSentence(3, "Mr Bigguns is gone."));
		conversation.sentences.Add(ladyT.CreateSentence(4, "He was a good kitty.  The best kitty."));
		conversation.sentences.Add(ladyT.CreateSentence(5, "Thank you for trying, hero.  Really."));
		conversation.hero = hero;
		hero.currentConversation = conversation;
		conversation.enabled = true;
		conversation.Advance();
	}

	public virtual void Update() {
		// the conversation disables itself after its last sentence
		if (isRunning && !conversation.enabled) Finish();
	}

	public virtual void Finish() {
		isRunning = false;
		if (hero.cutsceneController == this) hero.cutsceneController = null;
		Destroy(this);
	}
}
