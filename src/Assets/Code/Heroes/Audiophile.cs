/*
 * PrepareConversation reads the music level, picks a mood from it and rebuilds the conversation's
 * sentences for that mood.
 */
using UnityEngine;

// Home-town NPC who lives for the background music: his mood follows the music volume.
[System.Serializable]
public class Audiophile : NPC {
	public AudiophileMood mood;

	public virtual void PrepareConversation() {
		Hero hero = Hero.GetHero();
		int musicLevel = hero.ui.vm.musicLevel;
		// Levels 7 and up are Happy, 1 to 6 Sad, and 0 or less Depressed; a level of 3 makes him
		// Sad.
		if (musicLevel >= 7) mood = AudiophileMood.Happy;
		else if (musicLevel > 0) mood = AudiophileMood.Sad;
		else mood = AudiophileMood.Depressed;

		// Clearing first keeps repeated talks from stacking sentences.
		conversation.sentences.Clear();
		if (mood == AudiophileMood.Happy) {
			conversation.sentences.Add(CreateSentence(5, "Ahh, can you hear that?  Music to my ears."));
			conversation.sentences.Add(CreateSentence(5, "Whatever you do, don't turn it down."));
		}
		else if (mood == AudiophileMood.Sad) {
			conversation.sentences.Add(CreateSentence(4, "Is it just me, or is the music rather quiet?"));
			conversation.sentences.Add(CreateSentence(5, "Turn it up in the menu, would you?  For me?"));
		}
		else {
			conversation.sentences.Add(CreateSentence(2, "..."));
			conversation.sentences.Add(CreateSentence(4, "Somebody turned off the music."));
			conversation.sentences.Add(CreateSentence(4, "What's the point of anything anymore?"));
		}
		// Importance is reset, then rechecked by the conversation.
		conversation.isImportant = false;
		conversation.CheckForImportance();
	}
}
