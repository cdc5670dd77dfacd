using UnityEngine;

// The hero reaches Lady T and Mr Bigguns: they speak, then they are taken and Lady T is caged.
[System.Serializable]
public class Kidnapping : CutsceneController {

	public KidnappingTrigger trigger;
	public NPC ladyT;
	public RhinoCat mrBigguns;

	public override void StartScene(Hero newHero) {
		base.StartScene(newHero);
		Say(ladyT.conversation, ladyT.CreateSentence(4, "Hero!  Something is coming..."));
		Say(mrBigguns.conversation, mrBigguns.CreateSentence(2, "Mrow?!"));
	}

	public override void EndScene() {
		// Both speakers are hidden and the caged flag is set before the base call ends the scene.
		ladyT.gameObject.SetActive(false);
		mrBigguns.gameObject.SetActive(false);
		hero.ui.homeTownManager.ladyTIsCaged = true;
		base.EndScene();
	}
}
