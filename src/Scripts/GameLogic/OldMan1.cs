/*
 * Acts as an old man character who builds the lines his conversation will show, choosing them from
 * a "well done" flag and the laxative quest flags on the hero's home-town manager. He also reports
 * stat gains as single-sentence conversations that play at once. Each time the object is enabled,
 * every spawned LevelUpVial that still exists is swapped for a fresh copy of the prefab with the
 * same position, parent and type, and an opened door is put back. SayWellDone sets a flag that
 * PrepareConversation reads, and OnDisable clears that flag, ends any open speech bubble and may
 * set a quest reminder.
 */
using Boo.Lang.Runtime;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class OldMan1 : MonoBehaviour
{
	public Conversation conversation;

	public Hero hero;

	public TalkingPoint talkingPoint;

	public int soulsRequiredToOpenDoor;

	public bool hasIntroducedHimself;

	public GameObject stickTip;

	public LockedBlockTrigger door;

	public GameObject keyholeSoul;

	public GameObject soulDoorExplosionPrefab;

	public int vialsHeroHasConsumed;

	public List<LevelUpVial> vialsSpawned;

	public AudioSource maxSoulsIncreasedSound;

	public GameObject laxativeSpawnPoint;

	public bool sayWellDone;

	public OldMan1()
	{
		vialsSpawned = new List<LevelUpVial>();
	}

	/// <summary>
	/// Sets the hero before activating the object, so OnEnable finds it and does not need to look
	/// it up.
	/// </summary>
	public virtual void Init(Hero newHero)
	{
		hero = newHero;
		soulsRequiredToOpenDoor = Hero.maxSoulsIncrement;
		this.gameObject.SetActive(true);
	}

	public virtual void OnEnable()
	{
		// When the object is enabled without Init, for example because it starts active in the
		// scene, the hero is fetched through Hero.GetHero.
		if (!hero)
		{
			hero = Hero.GetHero();
		}
		PrepareConversation(false);
		List<LevelUpVial> vialsToRemove = new List<LevelUpVial>();
		List<LevelUpVial> replacementVials = new List<LevelUpVial>();
		// The new vials are gathered in separate lists because vialsSpawned cannot be changed
		// while it is being enumerated.
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(vialsSpawned);
		while (enumerator.MoveNext())
		{
			object current = enumerator.Current;
			LevelUpVial newVial;
			LevelUpVial oldVial = ((current is LevelUpVial) ? (((LevelUpVial)current)) : ((LevelUpVial)Boo.Lang.Runtime.RuntimeServices.Coerce(current, typeof(LevelUpVial))));
			// A vial whose object has been destroyed converts to false, so it is dropped rather
			// than replaced.
			if (oldVial)
			{
				GameObject newVialObject = (GameObject)UnityEngine.Object.Instantiate(this.hero.ui.prefabMaster.levelUpVial, oldVial.transform.position, Quaternion.identity);
				newVial = (LevelUpVial)newVialObject.GetComponent(typeof(LevelUpVial));
				UnityRuntimeServices.Update(enumerator, oldVial);
				newVial.transform.parent = oldVial.transform.parent;
				UnityRuntimeServices.Update(enumerator, oldVial);
				newVial.SetVialType(oldVial.vialType);
				UnityRuntimeServices.Update(enumerator, oldVial);
				newVial.oldMan = (OldMan1)GetComponent(typeof(OldMan1));
				replacementVials.Add(newVial);
				vialsToRemove.Add(oldVial);
				UnityRuntimeServices.Update(enumerator, oldVial);
			}
		}
		while (vialsToRemove.Count > 0)
		{
			LevelUpVial vialToRemove = vialsToRemove[0];
			vialsSpawned.Remove(vialToRemove);
			vialsToRemove.Remove(vialToRemove);
			UnityEngine.Object.Destroy(vialToRemove.gameObject);
		}
		// Clear also removes destroyed entries, which never went into vialsToRemove, so afterwards
		// the list holds only the replacements.
		vialsSpawned.Clear();
		IEnumerator replacementEnumerator = UnityRuntimeServices.GetEnumerator(replacementVials);
		while (replacementEnumerator.MoveNext())
		{
			object currentReplacement = replacementEnumerator.Current;
			LevelUpVial vial = ((currentReplacement is LevelUpVial) ? (((LevelUpVial)currentReplacement)) : ((LevelUpVial)Boo.Lang.Runtime.RuntimeServices.Coerce(currentReplacement, typeof(LevelUpVial))));
			vialsSpawned.Add(vial);
			UnityRuntimeServices.Update(replacementEnumerator, vial);
		}
		replacementVials.Clear();
		LockedBlockTrigger door = this.door;
		// A non-zero phase means the door has moved, so it is reset to phase 0 at its original
		// position and the keyhole soul is shown again.
		if (door && door.phase != 0)
		{
			door.phase = 0;
			keyholeSoul.SetActive(true);
			door.transform.parent.position = door.origPosition;
		}
	}

	public virtual void TellHeroAboutMysteryUpgrade(string message)
	{
		// This replaces whatever dialogue was prepared; PrepareConversation must run again to
		// restore the normal lines.
		conversation.sentences.Clear();
		conversation.isImportant = false;
		conversation.sentences.Add(CreateSentence(6, message));
		hero.currentConversation = conversation;
		conversation.enabled = true;
		conversation.Advance();
	}

	public virtual void TellHeroAboutIncreasedAttackPower(int previousAmount, int newAmount)
	{
		conversation.sentences.Clear();
		conversation.isImportant = false;
		// For example, going from 10 to 11 gives "increased by 1 point!", and going from 10 to 13
		// gives "3 points"; a zero or negative change also takes "points".
		int increase = newAmount - previousAmount;
		conversation.sentences.Add(CreateSentence(5, "Your attack power increased by " + increase + " " + ((increase == 1) ? "point" : "points") + "!"));
		hero.currentConversation = conversation;
		conversation.enabled = true;
		conversation.Advance();
	}

	public virtual void TellHeroAboutIncreasedHealth(int previousAmount, int newAmount)
	{
		conversation.sentences.Clear();
		conversation.isImportant = false;
		int increase = newAmount - previousAmount;
		conversation.sentences.Add(CreateSentence(5, "Your maximum health increased by " + increase + " " + ((increase == 1) ? "point" : "points") + "!"));
		hero.currentConversation = conversation;
		conversation.enabled = true;
		conversation.Advance();
	}

	public virtual void Jump()
	{
		GetComponent<Rigidbody2D>().AddForce(new Vector2(0f, 200f));
	}

	public virtual void SayWellDone()
	{
		sayWellDone = true;
		((CircleCollider2D)conversation.GetComponent(typeof(CircleCollider2D))).enabled = false;
		PrepareConversation(false);
	}

	public virtual void PrepareConversation(bool heroIsTalkingToOldMan)
	{
		conversation.sentences.Clear();
		// The checks run in order of priority: "well done" comes before the quest lines, and the
		// quest lines depend on whether the hero already holds the laxative.
		if (sayWellDone)
		{
			conversation.sentences.Add(CreateSentence(7, "Well done, hero!  Drink up, drink up!"));
			conversation.isImportant = false;
		}
		else if (hero.ui.homeTownManager.biggunsNeedsLaxative)
		{
			if (hero.ui.homeTownManager.heroHasLaxativeForBigguns)
			{
				conversation.isImportant = false;
				conversation.sentences.Add(CreateSentence(6, "Have you given my elixir to Mr Bigguns yet?"));
				conversation.sentences.Add(CreateSentence(4, "Nobody likes a constipated kitty."));
			}
			else
			{
				conversation.isImportant = true;
				if (heroIsTalkingToOldMan)
				{
					// The collectables instruction fades only when the hero started this talk
					// himself and the instruction is visible.
					if (hero.ui.heroCollectablesInstructions.gameObject.activeSelf)
					{
						FadeOutTextAndBackground.ApplyToGameObject(hero.ui.collectablesText.instructionsText.gameObject, this.gameObject);
					}
				}
				conversation.sentences.Add(CreateSentence(3, "...  Mr Bigguns needs a laxative?"));
				conversation.sentences.Add(CreateSentence(1, "Again?"));
				conversation.sentences.Add(CreateSentence(4, "What's he eaten this time?"));
				conversation.sentences.Add(CreateSentence(3, "...  Oh bother, nevermind."));
				conversation.sentences.Add(CreateSentence(6, "Give this elixir to him; usually does the trick."));
				// Index 4 is the fifth sentence, the elixir line, so the GiveLaxativeToHero event
				// fires there; this relies on the order of the five Adds above.
				conversation.sentences[4].@event = (GiveLaxativeToHero)conversation.GetComponent(typeof(GiveLaxativeToHero));
			}
		}
		else
		{
			conversation.sentences.Add(CreateSentence(9, "Legend says these solidified demons still thirst for blue souls."));
			conversation.sentences.Add(CreateSentence(7, "If a cluster of souls starts following you..."));
			conversation.sentences.Add(CreateSentence(7, "...try touching a demon and see what happens."));
			conversation.isImportant = false;
		}
		// This runs after every branch has set isImportant.
		conversation.CheckForImportance();
		if (sayWellDone)
		{
			// The "well done" line is advanced at once, so it plays without the hero starting the
			// talk.
			conversation.Advance();
		}
	}

	public virtual ConversationSentence CreateSentence(int vocalPlays, string words)
	{
		ConversationSentence conversationSentence = new ConversationSentence();
		conversationSentence.vocalPlays = vocalPlays;
		conversationSentence.words = words;
		// Each sentence is tied to this character's talkingPoint; vocalPlays is stored exactly as
		// passed in.
		conversationSentence.talkingPoint = talkingPoint;
		return conversationSentence;
	}

	public virtual void OnDisable()
	{
		sayWellDone = false;
		if (conversation.currentSpeechBubble)
		{
			conversation.EndImmediately();
			conversation.sentences.Clear();
			((CircleCollider2D)conversation.GetComponent(typeof(CircleCollider2D))).enabled = true;
		}
		// The reminder appears only while the quest is active, the hero has no laxative yet, and
		// no other instruction is on screen.
		if (hero.ui.homeTownManager.biggunsNeedsLaxative && !hero.ui.homeTownManager.heroHasLaxativeForBigguns && !hero.ui.collectablesText.instructionsText.gameObject.activeSelf)
		{
			hero.ui.collectablesText.SetInstructionText("Return home and talk to Old Man Mazaar.");
			hero.ui.heroCollectablesInstructions.ChangeBackgroundFromBlueToBlack();
		}
	}
}
