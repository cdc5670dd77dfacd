using UnityEngine;

// "Investigate" by Mr Bigguns in his lair: he ate the leaper and needs a laxative, so Lady T
// sends the hero home to Old Man Mazaar; her cage can be unlocked from now on.
[System.Serializable]
public class GoGetLaxativeFromTownCC : CutsceneController {

	public QuestGiver ladyT;
	public RhinoCat mrBigguns;
	public GameObject humanCage;
	public GameObject leaperGibs;
	public ExclamationMark exclamationMark;
	public GoGetLaxativeFromTownCCTrigger trigger;

	public override void StartScene(Hero newHero) {
		base.StartScene(newHero);
		// The need is flagged as soon as the scene starts, before any line is spoken.
		hero.ui.homeTownManager.biggunsNeedsLaxative = true;
		Destroy(exclamationMark.gameObject);
		mrBigguns.PrepareConversation(true);
		// All of Mr Bigguns' lines are queued first, then Lady T's two lines follow in that order.
		foreach (ConversationSentence line in mrBigguns.conversation.sentences) Say(mrBigguns.conversation, line);
		Say(ladyT.conversation, ladyT.CreateSentence(5, "He ate the leaper that had my cage's key!"));
		Say(ladyT.conversation, ladyT.CreateSentence(6, "Old Man Mazaar will have something for his belly."));
	}

	public override void EndScene() {
		(mrBigguns.conversation.GetComponent(typeof(CircleCollider2D)) as CircleCollider2D).enabled = true;
		// The cage can only be unlocked from here on; base.EndScene runs last, after the UI is
		// updated.
		ladyT.cageUnlockTrigger.SetActive(true);
		hero.ui.collectablesText.SetInstructionText("Return home and talk to Old Man Mazaar.");
		hero.ui.heroCollectablesInstructions.ChangeBackgroundFromBlueToBlack();
		base.EndScene();
	}
}
