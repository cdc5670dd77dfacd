/*
 * Her conversation logic: each Prep method clears her sentences and queues the lines for one
 * situation (introduction, healing or banner turn-in), while EscapeFromCage frees her and plays a
 * thank-you at once. Init has to run first, because every method goes through the hero for its UI,
 * level or inventory.
 */
using UnityEngine;

// Lady Tallowmere.
[System.Serializable]
public class QuestGiver : NPC {

	public static string fontColor = "#ff9ee5";
	public Hero hero;
	public GameObject finaleTrigger;
	public GameObject cageUnlockTrigger;
	public Vector3 cageEscapeLandingPosition;
	public bool hasIntroducedHerself;

	public virtual void Init(Hero newHero) {
		hero = newHero;
		conversation.hero = hero;
		gameObject.SetActive(true);
	}

	// The hero unlocked her cage: she drops out of it and thanks the hero.
	public virtual void EscapeFromCage() {
		// Reparenting to the current level container takes her out of the cage's hierarchy before
		// she is placed on the landing spot.
		transform.parent = hero.levelCreator.currentLevelContainer.transform;
		transform.position = cageEscapeLandingPosition;
		transform.localRotation = Quaternion.identity;
		(GetComponent(typeof(BoxCollider2D)) as BoxCollider2D).enabled = true;
		(GetComponent(typeof(ObjectAlwaysFacesHero)) as ObjectAlwaysFacesHero).requireLineOfSight = true;
		(conversation.GetComponent(typeof(CircleCollider2D)) as CircleCollider2D).enabled = true;
		// Home-town flags record that she is free, and that both she and Mr Bigguns are to be
		// shown.
		hero.ui.homeTownManager.ladyTIsCaged = false;
		hero.ui.homeTownManager.ladyTHasEscapedFromCage = true;
		hero.ui.homeTownManager.showLadyT = hero.ui.homeTownManager.showMrBigguns = true;
		cageUnlockTrigger.SetActive(false);
		conversation.sentences.Clear();
		conversation.sentences.Add(CreateSentence(4, "Free at last!  Thank you, hero."));
		// Setting the hero's current conversation and advancing it plays the line right away, with
		// no interaction needed.
		hero.currentConversation = conversation;
		conversation.enabled = true;
		conversation.Advance();
	}

	public virtual void PrepForIntroduction() {
		hasIntroducedHerself = true;
		conversation.sentences.Clear();
		conversation.sentences.Add(CreateSentence(5, "Greetings, hero.  I am Lady Tallowmere."));
		conversation.sentences.Add(CreateSentence(6, "Find my banner in the dungeon and bring it back to me."));
		conversation.sentences.Add(CreateSentence(4, "Until then, come to me when you are hurt."));
	}

	public virtual void PrepForHealing() {
		conversation.sentences.Clear();
		bool healed = false;
		foreach (Hero h in hero.ui.gameInfo.heroes) {
			// Dead or full-health heroes are skipped, and nobody is healed under the One Hundred
			// Health challenge.
			if (h.isAlive && h.health < h.maxHealth && ChallengeManager.Get().currentChallenge.type != ChallengeType.OneHundredHealthChallenge) {
				h.stats.healthRecovered += h.maxHealth - h.health;
				h.health = h.maxHealth;
				healed = true;
			}
		}
		conversation.sentences.Add(CreateSentence(4, healed ? "There, your wounds are healed." : "You look well, hero.  Off you go."));
	}

	// The banner's line runs her AwardSouls, which marks it turned in: souls once.
	public virtual void PrepForFlagTurnIn() {
		// Expects the equipped item to carry a FlagBanner; once the banner has been turned in, she
		// offers healing instead.
		FlagBanner flag = hero.inventory.equippedItem.GetComponent(typeof(FlagBanner)) as FlagBanner;
		if (flag.hasBeenTurnedIn) {
			PrepForHealing();
			return;
		}
		conversation.sentences.Clear();
		ConversationSentence sentence = CreateSentence(5, "My banner!  You have my thanks, hero.");
		sentence.@event = GetComponent(typeof(AwardSouls)) as AwardSouls;
		conversation.sentences.Add(sentence);
	}
}
