/*
 * Conversation.Advance runs one of these events when a sentence carrying it finishes, and the
 * conversation waits until the event clears eventBeingExecuted and calls Advance. The base event
 * does nothing. AwardSouls handles a flag banner being turned in. It marks the banner, may send
 * achievements, re-equips an item and raises the banner's draw order. It then releases souls every
 * 0.1 s, and one second after the last release Finish throws a small key toward the hero and
 * resumes the conversation.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

[System.Serializable]
public class ConversationEvent : MonoBehaviour
{
	public ConversationEvent ()
	{
	}

	public virtual void ExecuteEvent (Hero commandingHero)
	{
	}

}

[System.Serializable]
public class AwardSouls : ConversationEvent
{
	public Hero hero;

	public int soulsToAward;

	public GameObject soulPrefab;

	public AwardSouls ()
	{
	}

	public override void ExecuteEvent (Hero commandingHero)
	{
		hero = commandingHero;
		// Reads the hero's equipped item as the banner being turned in.
		var banner = (FlagBanner)hero.inventory.equippedItem.GetComponent (typeof(FlagBanner));

		banner.hasBeenTurnedIn = true;

		if (hero.CanSubmitAchievements()) {
			hero.ui.achievementHelper.SendMessage ("FlagFetched");
			// FlagRunner is sent only when respawnsTriggered is exactly 1.
			if (banner.respawnsTriggered == 1) {
				Debug.Log ("FlagRunner Get");
				hero.ui.achievementHelper.SendMessage ("FlagRunner");
			}
		}
		

		if (hero.inventoryItemHeldBeforePickingUpFlag && hero.inventoryItemHeldBeforePickingUpFlag.gameObject)
			hero.inventory.Equip (hero.inventoryItemHeldBeforePickingUpFlag.gameObject,true);
		else {
			hero.inventory.Equip (hero.inventory.items.First ().gameObject, false);
			hero.inventory.Equip (hero.inventory.items.Last ().gameObject, true);
		}

		 
		hero.flagsTurnedIn++;
		if (banner) {
			var bannerRenderers = banner.transform.GetComponentsInChildren (typeof(SpriteRenderer));
			for (int i = 0; i < bannerRenderers.Length; i++) {
				var spriteRenderer = (SpriteRenderer)bannerRenderers [i].GetComponent (typeof(SpriteRenderer));
				// Each turn-in raises the offset by 5. For example, the third flag adds 15 to
				// every renderer's sorting order.
				spriteRenderer.sortingOrder = spriteRenderer.sortingOrder + (hero.flagsTurnedIn * 5);
			}
		}
		int soulIndex;
		for (soulIndex = 0; soulIndex < soulsToAward; soulIndex++) {
			// With soulsToAward 5, souls go out at 0, 0.1, 0.2, 0.3 and 0.4 s, and Finish runs at
			// 1.5 s.
			Invoke ("AwardSoul", soulIndex * 0.1f);
		}

		Invoke ("Finish", 0.1f * soulsToAward + 1);
	}

	public virtual void AwardSoul ()
	{
		foreach (Hero h in hero.ui.gameInfo.heroes) {
			
			// Each call puts one soul per hero at this event's position.
			hero.ui.poolManager.PutSoulAtPosition (transform.position, h);
		}
		
	}

	public virtual void Finish ()
	{
		hero.eventsCompleted++;

		GameObject foundSmallKey = (GameObject)GameObject.Instantiate (hero.ui.prefabMaster.smallKey, transform.position, Quaternion.identity);
		((SmallKey)foundSmallKey.GetComponent (typeof(SmallKey))).Init (hero);
		// The key gets a velocity aimed from this event toward the hero.
		foundSmallKey.GetComponent<Rigidbody2D>().velocity = (Vector2)BaseballGrenade.GetDesiredVelocity (transform.position, hero.transform.position, 0.75f);

		// Clearing the event first lets LateUpdate accept input again, and Advance then ends or
		// continues the conversation.
		hero.currentConversation.eventBeingExecuted = null;
		hero.currentConversation.Advance ();
        
	}

}
