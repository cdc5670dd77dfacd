using UnityEngine;

// "Investigate" at Lady T in the finale: she and Old Man Mazaar speak, then the finale's monsters come.
[System.Serializable]
public class FinaleCC : CutsceneController {

	public OldMan1 oldMan;
	public QuestGiver ladyT;

	public override void StartScene(Hero newHero) {
		base.StartScene(newHero);
		// Lady T speaks first, then the old man.
		Say(ladyT.conversation, ladyT.CreateSentence(5, "Hero!  You came all this way."));
		Say(oldMan.conversation, oldMan.CreateSentence(6, "Not a moment too soon.  Here they come!"));
	}

	/// <summary>
	/// The current level must hold a FinaleManager. Monsters spawn before the base ends the scene.
	/// </summary>
	public override void EndScene() {
		(hero.levelCreator.currentLevelContainer.GetComponentInChildren(typeof(FinaleManager)) as FinaleManager).SpawnMonsters(oldMan);
		base.EndScene();
	}
}
