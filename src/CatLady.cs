/*
 * Rebuilds the Cat Lady's two-line conversation from the hero's sacrificed-kitten count and the
 * active challenge each time PrepConvo runs.
 */
using UnityEngine;

// Home-town NPC who keeps the basket of kittens (the PixelKittenBasket beside her); kittens may
// only be sacrificed with no challenge active (Zen).
[System.Serializable]
public class CatLady : NPC {
	public Hero hero;
	public PixelKittenBasket basket;

	public virtual void PrepConvo() {
		if (!hero) hero = Hero.GetHero();
		// Cleared first so lines from an earlier call are not kept.
		conversation.sentences.Clear();
		int kittens = hero.kittensSacrificed;
		// Cases are checked in order: nine or more, then any at all, then the Zen challenge. For
		// example, 3 kittens gives the "so far" lines whatever the challenge is, and 0 kittens
		// under another challenge gives the warning not to touch them.
		if (kittens >= 9) {
			conversation.sentences.Add(CreateSentence(3, "My basket is empty."));
			conversation.sentences.Add(CreateSentence(5, "All nine of my babies...  I hope you're happy."));
		}
		else if (kittens > 0) {
			conversation.sentences.Add(CreateSentence(4, "You've sacrificed " + kittens + " of my kittens so far."));
			conversation.sentences.Add(CreateSentence(5, "The dungeon grows crueler with every one, you know."));
		}
		else if (ChallengeManager.Get().currentChallenge.type == ChallengeType.Zen) {
			conversation.sentences.Add(CreateSentence(4, "Aren't my kittens adorable?"));
			conversation.sentences.Add(CreateSentence(6, "Sacrifice one to the dungeon, and the dungeon grows crueler."));
		}
		else {
			conversation.sentences.Add(CreateSentence(4, "Aren't my kittens adorable?"));
			conversation.sentences.Add(CreateSentence(5, "Don't even think about touching them."));
		}
		conversation.isImportant = false;
		conversation.CheckForImportance();
	}
}
