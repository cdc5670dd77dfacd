using UnityEngine;

// On Mr Bigguns: "Administer laxative" plays his lines as a cutscene, then out comes the cage's key
// he swallowed with the leaper, thrown to the hero.
[System.Serializable]
public class GiveLaxativeToBiggunsCC : CutsceneController {

	public override void StartScene(Hero newHero) {
		// Both laxative flags are cleared before the lines are queued, so the offer ends with this
		// scene.
		base.StartScene(newHero);
		RhinoCat mrBigguns = (RhinoCat)GetComponent(typeof(RhinoCat));
		hero.ui.homeTownManager.biggunsNeedsLaxative = false;
		hero.ui.homeTownManager.heroHasLaxativeForBigguns = false;
		Say(mrBigguns.conversation, mrBigguns.CreateSentence(2, "*Mr Bigguns gulps down the elixir.*"));
		Say(mrBigguns.conversation, mrBigguns.CreateSentence(6, "Mrrrrrrrowwwww!"));
	}

	public override void EndScene() {
		RhinoCat mrBigguns = (RhinoCat)GetComponent(typeof(RhinoCat));
		// The key appears at Mr Bigguns's position and is thrown toward the hero.
		GameObject key = (GameObject)Instantiate(hero.ui.prefabMaster.smallKey, transform.position, Quaternion.identity);
		((SmallKey)key.GetComponent(typeof(SmallKey))).Init(hero);
		key.GetComponent<Rigidbody2D>().velocity = BaseballGrenade.GetDesiredVelocity(transform.position, hero.transform.position, 0.75f);
		// The conversation is rebuilt and its trigger collider turned back on.
		mrBigguns.PrepareConversation(false);
		(mrBigguns.conversation.GetComponent(typeof(CircleCollider2D)) as CircleCollider2D).enabled = true;
		base.EndScene();
	}
}
