/*
 * Mr Bigguns' conversation: two belly-ache lines while the home town says he needs a laxative,
 * otherwise a single mrow. While he needs it, the conversation is marked important unless the hero
 * is already talking to him, and CheckForImportance then applies the flag.
 */
using UnityEngine;

// Mr Bigguns, the rhino cat.
[System.Serializable]
public class RhinoCat : NPC {

	public static string fontColor = "#c9a27e";
	public Hero hero;
	public CutsceneController giveLaxativeToBiggunsCC;

	public virtual void Init(Hero newHero) {
		hero = newHero;
		conversation.hero = hero;
		PrepareConversation(false);
	}

	public virtual void PrepareConversation(bool heroIsTalkingToBigguns) {
		conversation.sentences.Clear();
		if (hero.ui.homeTownManager.biggunsNeedsLaxative) {
			conversation.sentences.Add(CreateSentence(3, "Mrrrrowww..."));
			conversation.sentences.Add(CreateSentence(4, "*Mr Bigguns clutches his bloated belly.*"));
			conversation.isImportant = !heroIsTalkingToBigguns;
		}
		else {
			conversation.sentences.Add(CreateSentence(2, "Mrow."));
			conversation.isImportant = false;
		}
		conversation.CheckForImportance();
	}
}
