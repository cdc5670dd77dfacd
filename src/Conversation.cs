/*
 * Plays a list of sentences one speech bubble at a time. Advance is the step everything goes
 * through. With no bubble open it calls EndConversation, which either opens the bubble for
 * nextSentence or, when none remain or an immediate end is under way, resets and disables the
 * component, clears hero.currentConversation and runs the ending. An open bubble is removed only
 * once its whole text is shown. Then the sentence's event runs, or the conversation ends, or
 * Advance is scheduled again after 0.13 s to open the next bubble. LateUpdate turns player input
 * into these calls.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class Conversation : MonoBehaviour
{
	public bool isImportant;
	public List<ConversationSentence> sentences;
	/// <summary>
	/// Index of the sentence EndConversation will show next; it equals sentences.Count once the
	/// last bubble is open.
	/// </summary>
	public int nextSentence;
	public GameObject speechBubblePrefab;
	public SpeechBubble currentSpeechBubble;
	public ConversationSentence currentSentence;
	public bool hasBeenPlayed;
	public ExclamationMark exclamationMark;
	/// <summary>
	/// While set, LateUpdate ignores input. The event has to clear it and call Advance to continue,
	/// as AwardSouls.Finish does.
	/// </summary>
	public ConversationEvent eventBeingExecuted;
	public ControllerSetup controllerSetup;
	public ConversationEnding ending;
	public bool endingImmediately;

	public Hero hero;

	public Conversation ()
	{
		sentences = new List<ConversationSentence> ();
	}

	public virtual void EndImmediately ()
	{
		// The flag is up only during this one Advance call. It makes Advance drop the bubble
		// whatever its progress, and it makes EndConversation finish without showing more
		// sentences or running the ending.
		endingImmediately = true;
		Advance ();
		endingImmediately = false;
	}

	public virtual void Awake ()
	{
		hero = Hero.GetHero ();
		CheckForImportance ();
	}

	public virtual void CheckForImportance ()
	{
		// Any earlier mark is removed first, so repeated calls never leave two marks.
		if (exclamationMark) {
			Destroy (exclamationMark.gameObject);
			exclamationMark = null;
		}

		if (isImportant) {
			// Returning early leaves isImportant true, so a later call can still place the mark.
			if (!hero)
				return;
			
			

			exclamationMark = (ExclamationMark)((GameObject)GameObject.Instantiate (PrefabMaster.GetPrefabMaster ().exclamationMark)).GetComponent (typeof(ExclamationMark));
			hero.levelCreator.AddToCurrentLevel (exclamationMark.gameObject);
			exclamationMark.talkingPoint = sentences [0].talkingPoint;
			exclamationMark.transform.position = exclamationMark.talkingPoint.transform.position + new Vector3 (0, 0.2f, 0);
			exclamationMark.gameObject.SetActive (true);
			// Cleared so the mark is created only once per importance flag.
			isImportant = false;
		}
	}
	public virtual void LateUpdate ()
	{
		if (!hero)
			hero = Hero.GetHero ();

		var checkForAdvanceInputs = HeroInput.AnyActionDown(hero); 
		if (!checkForAdvanceInputs)
			checkForAdvanceInputs = hero.mobileButtonArea != null && MobileButtonArea.AnyTouchDown();
		if (checkForAdvanceInputs && !eventBeingExecuted && !controllerSetup) {
			// Hurries the typing only when this is the hero's current conversation and the visible
			// text is past 4 characters but not yet complete. CancelInvoke drops pending vocal
			// sounds and any pending Advance.
			if (hero.currentConversation == GetComponent (typeof(Conversation)) && currentSpeechBubble && currentSpeechBubble.text.text.Length > 4 && currentSpeechBubble.text.text.Length < currentSpeechBubble.words.Length) {
				currentSpeechBubble.hurryUp = true;
				CancelInvoke ();
			}
			// With a bubble still typing, this call does nothing beyond removing the exclamation
			// mark.
			Advance ();
		}

		// dead stays true when no hero is alive, including when the heroes list is empty.
		var dead = true;
		foreach (Hero h in hero.ui.gameInfo.heroes) {
			if (h.isAlive) {
				dead = false;
				break;
			}
		}

		if (dead) {
			if (currentSpeechBubble)
				currentSpeechBubble.gameObject.SetActive (false);
			EndImmediately ();
		}
	}

	public virtual void EndConversation ()
	{
		// Despite its name, this shows the next sentence while any remain and the end is not
		// immediate.
		if (nextSentence < sentences.Count && !endingImmediately) {
			if (exclamationMark && exclamationMark.gameObject.activeSelf) {
				Destroy (exclamationMark.gameObject);
				exclamationMark = null;
			}

			currentSentence = sentences [nextSentence];
			currentSpeechBubble = (SpeechBubble)((GameObject)GameObject.Instantiate (speechBubblePrefab, Vector3.zero, Quaternion.identity)).GetComponent (typeof(SpeechBubble));
			currentSpeechBubble.words = currentSentence.words;

			// Parenting the spawn point to the talking point makes the bubble appear at the
			// speaker.
			currentSpeechBubble.spawnPoint.transform.parent = currentSentence.talkingPoint.transform;
			currentSpeechBubble.spawnPoint.transform.localPosition = Vector3.zero;

			currentSentence.talkingPoint.lookAtTarget = currentSentence.lookAtTarget;

			currentSpeechBubble.AppendText ();
			currentSentence.talkingPoint.lookAtTarget = currentSentence.lookAtTarget;
			((TalkingPointCharacterIsLookingAtTarget)currentSentence.talkingPoint.gameObject.GetComponent (typeof(TalkingPointCharacterIsLookingAtTarget))).enabled = true;
			if (currentSentence.talkingPoint.vocalSource && currentSentence.vocalPlays > 0) {
				currentSentence.talkingPoint.enabled = true;
				currentSentence.talkingPoint.vocalSource.enabled = true;
				// For example, vocalPlays 3 schedules PlayVocalSource at 0, 0.095 and 0.19
				// seconds.
				for (var i = 0; i < currentSentence.vocalPlays; i++)
					Invoke ("PlayVocalSource", i * 0.095f);
			}

			nextSentence++;
		} else {
			// Reset to the first sentence, so the conversation can play again from the start.
			nextSentence = 0;
			((TalkingPointCharacterIsLookingAtTarget)currentSentence.talkingPoint.gameObject.GetComponent (typeof(TalkingPointCharacterIsLookingAtTarget))).enabled = false;

			hasBeenPlayed = true;
			hero.currentConversation = null;

			if (ending && !endingImmediately)
				ending.DoEnding ();

			((Conversation)GetComponent (typeof(Conversation))).enabled = false;
		}
	}

	public virtual void Advance ()
	{
		if (exclamationMark) {
			Destroy (exclamationMark.gameObject);
			exclamationMark = null;
		}

		if (currentSpeechBubble) {
			
			if (currentSpeechBubble.text.text.Length == currentSpeechBubble.words.Length || endingImmediately) {
				// Only a fully shown line spoken by an object whose parent has an NPC goes into
				// the combat log.
				if (currentSpeechBubble.text.text.Length == currentSpeechBubble.words.Length && transform.parent) {
					var npc = (NPC)transform.parent.gameObject.GetComponent (typeof(NPC));
					if (npc) {
						var name = CombatLog.FormatStringWithColorTag (npc.npcName);
						Texture t = null;
						// Only an object named "Conversation QuestGiver" gets a portrait texture;
						// every other speaker gets null.
						switch (gameObject.name) {
						case "Conversation QuestGiver":
							t = hero.ui.combatLog.questGiverTexture;
							break;
						}

						hero.ui.combatLog.AddEntryWithTextures (name + ":  " + currentSpeechBubble.text.text, t, hero.ui.combatLog.heroTexture, null);
					}
				}

				Destroy (currentSpeechBubble.gameObject);
				currentSpeechBubble = null;
				// An event takes over here, and the chain stops until the event calls Advance
				// again.
				if (currentSentence.@event) {
					eventBeingExecuted = currentSentence.@event;
					currentSentence.@event.ExecuteEvent (hero);
				} else if (nextSentence == sentences.Count || endingImmediately)
					EndConversation ();
				else Invoke ("Advance", 0.13f);
			}
		} else
			EndConversation ();
	}

	public virtual void PlayVocalSource ()
	{
		if (currentSpeechBubble && !string.IsNullOrEmpty (currentSpeechBubble.words)) {
			// While the text is still typing, every scheduled play sounds. Once it is complete,
			// only sentences with at most 3 plays keep sounding. Each play gets a random pitch
			// between 0.9 and 1.1.
			if (currentSpeechBubble.text.text != currentSpeechBubble.words || currentSentence.vocalPlays <= 3) {
				currentSentence.talkingPoint.vocalSource.pitch = Random.Range (0.9f, 1.1f);
				hero.ui.vm.PlaySoundEffect (currentSentence.talkingPoint.vocalSource);
			}
		}
	}

}
