/*
 * Holds the endings Conversation.EndConversation runs when a conversation finishes without an
 * immediate end. ConversationEnding itself does nothing, and each subclass reacts differently. One
 * has the old man prepare his conversation again, one stores mapped controller buttons and closes
 * the setup session, and the others open a massive GUI category for challenges, merchant goods or
 * punishments.
 */
using UnityEngine;

[System.Serializable]
public class ConversationEnding : MonoBehaviour
{
	public ConversationEnding ()
	{
	}

	public virtual void DoEnding ()
	{
	}

}

[System.Serializable]
public class OldMan1PrepareConvo : ConversationEnding
{
	public OldMan1 oldMan;

	public OldMan1PrepareConvo ()
	{
	}

	public override void DoEnding ()
	{
		// After the conversation is prepared again, an active exclamation mark combined with the
		// laxative quest state makes the instruction text point the player to the old man.
		oldMan.PrepareConversation (false);

		if (oldMan.conversation.exclamationMark && oldMan.conversation.exclamationMark.gameObject.activeSelf) {
			if (oldMan.hero.ui.homeTownManager.biggunsNeedsLaxative && !oldMan.hero.ui.homeTownManager.heroHasLaxativeForBigguns) {
				oldMan.hero.ui.collectablesText.SetInstructionText ("Tell Old Man Mazaar about Mr Bigguns.");
				oldMan.hero.ui.heroCollectablesInstructions.ChangeBackgroundFromBlueToBlack ();
			}
		}
	}

}

[System.Serializable]
public class SaveControllerButtons : ConversationEnding
{
	public ControllerSetup controllerSetup;

	public SaveControllerButtons ()
	{
	}

	// Keeps the pad buttons pressed for each of the station's buttons, as LocalCoopSetup keeps them.
	public override void DoEnding ()
	{
		// Loops over keyCodes rather than buttons, so only mapped buttons are written. Each key
		// has the form "Player{number}_PS3Controller_{displayName}", and its value is the KeyCode
		// name, such as "JoystickButton3".
		for (int i = 0; i < controllerSetup.keyCodes.Count; i++)
			PlayerPrefs.SetString ("Player" + controllerSetup.hero.player.number + "_PS3Controller_" + controllerSetup.buttons [i].displayName, controllerSetup.keyCodes [i].ToString ());
		// Writes the stored preferences out at once rather than waiting for the application to
		// quit.
		PlayerPrefs.Save ();
		// Reopens the station's collider and starts the camera zoom out.
		controllerSetup.Finish ();
	}

}

[System.Serializable]
public class ShowChallenges : ConversationEnding
{
	public Hero hero;
	public ChallengeKeeper challengeKeeper;

	public ShowChallenges ()
	{
	}

	public override void DoEnding ()
	{
		// The hero comes from this ending's own field first, then from the challenge keeper, then
		// from Hero.GetHero. Once found it is kept for later calls.
		if (!hero)
			if (challengeKeeper.hero)
				hero = challengeKeeper.hero;
			else
				hero = Hero.GetHero ();

		hero.ui.massiveGui.challengesCat.SetAsCurrentCategory ();
		hero.ui.massiveGui.SlideUp ();
	}

}

[System.Serializable]
public class ShowMerchantInventory : ConversationEnding
{
	public Hero hero;
	public Merchant merchant;

	public ShowMerchantInventory ()
	{
	}

	public override void DoEnding ()
	{
		// The merchant's hero always replaces the field. The GUI is pointed at that hero before
		// the item categories are built.
		hero = merchant.hero;
		hero.ui.massiveGui.hero = hero;
		merchant.mainCat.SetAsCurrentCategory ();
		merchant.CreateHeroItemsCatAndPanelItems ();
		hero.ui.massiveGui.SlideUp ();
	}

}

[System.Serializable]
public class ShowPunishments : ConversationEnding
{
	public Hero hero;
	public Punisher punisher;

	public ShowPunishments ()
	{
	}

	public override void DoEnding ()
	{
		// Uses the same fallback order as ShowChallenges, with the punisher in place of the
		// challenge keeper.
		if (!hero)
			if (punisher.hero)
				hero = punisher.hero;
			else
				hero = Hero.GetHero ();

		punisher.punishmentsCat.SetAsCurrentCategory ();
		punisher.UpdatePunishmentItems ();
		hero.ui.massiveGui.SlideUp ();
	}

}
