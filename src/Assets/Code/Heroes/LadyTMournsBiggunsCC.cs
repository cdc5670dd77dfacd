using UnityEngine;

// On Lady Tallowmere once Mr Bigguns is gone: talking to her plays her mourning lines as a
// cutscene (the heroes can't act), then the component removes itself.
[System.Serializable]
public class LadyTMournsBiggunsCC : CutsceneController {

	public override void StartScene(Hero newHero) {
		if (isRunning) return;
		base.StartScene(newHero);
		QuestGiver ladyT = (QuestGiver)GetComponent(typeof(QuestGiver));
		Say(ladyT.conversation, ladyT.CreateSentence(2, "..."));
		Say(ladyT.conversation, ladyT.CreateSentence(3, "Mr Bigguns is gone."));
		Say(ladyT.conversation, ladyT.CreateSentence(4, "He was a good kitty.  The best kitty."));
		Say(ladyT.conversation, ladyT.CreateSentence(5, "Thank you for trying, hero.  Really."));
	}

	public override void EndScene() {
		base.EndScene();
		Destroy(this);
	}
}
