using UnityEngine;

[System.Serializable]
public class FlagBanner : Weapon2 {

	public bool hasBeenTurnedIn;
	public int respawnsTriggered;

	public override void Init(Hero newHero) {
		hero = newHero;
		gameObject.name = "Lady Tallowmere's Flag";
		if (!gameObject.activeSelf) {
			gameObject.SetActive(true);
		}
	}

	// The flag is in the hero's hand: it can't be picked up (layer 12 is a flag lying on the ground).
	public virtual void EquipInit() {
		gameObject.layer = 2;
		transform.localEulerAngles = Vector3.zero;
	}

	// Switching away from the flag drops it where the hero stands; once turned in, it stays planted.
	public virtual void UnequipInit() {
		hero.inventory.items.Remove(this);
		hero.levelCreator.AddToCurrentLevel(gameObject);
		transform.position = hero.transform.position;
		transform.localEulerAngles = Vector3.zero;
		gameObject.layer = hasBeenTurnedIn ? 2 : 12;
	}
}
