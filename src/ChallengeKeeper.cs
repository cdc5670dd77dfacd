/*
 * Rebuilds Samuel's conversation each time PrepareConversation runs. It names the challenge in
 * play if there is one, and otherwise he introduces himself.
 */
using UnityEngine;

// Samuel, Keeper of Challenges: talks about the challenge in play, then (ending ShowChallenges)
// opens the challenges menu.
[System.Serializable]
public class ChallengeKeeper : NPC
{
	public Hero hero;

	public virtual void PrepareConversation ()
	{
		if (!hero)
			hero = Hero.GetHero ();
		// Cleared first so lines from earlier calls don't pile up.
		conversation.sentences.Clear ();
		Challenge challenge = ChallengeManager.Get ().currentChallenge;
		// A null challenge and type None both count as no challenge. The title is wrapped in
		// rich-text color tags using titleHexColor.
		if (challenge != null && challenge.type != ChallengeType.None) {
			conversation.sentences.Add (CreateSentence (5, "So, you have accepted the <color=" + challenge.titleHexColor + ">" + challenge.title + "</color>."));
			conversation.sentences.Add (CreateSentence (4, "Care to choose another?"));
		} else {
			conversation.sentences.Add (CreateSentence (4, "I am Samuel, Keeper of Challenges."));
			conversation.sentences.Add (CreateSentence (5, "Only the bravest heroes dare to take one on."));
			conversation.sentences.Add (CreateSentence (3, "Have a look."));
		}
		conversation.isImportant = false;
		conversation.CheckForImportance ();
	}
}
