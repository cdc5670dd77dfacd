using UnityEngine;

// The ghost of Lady Tallowmere, who appears in a room to heal.
[System.Serializable]
public class QuestGiverApparition : NPC {

	public Hero hero;

	/// <summary>
	/// Passes the hero on to the conversation as well as keeping it.
	/// </summary>
	public virtual void Init(Hero newHero) {
		hero = newHero;
		conversation.hero = hero;
	}
}
