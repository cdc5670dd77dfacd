using UnityEngine;

// Something the hero wears (Outfit, Pants, Hat, Hair): equipping it puts it on the hero in its slot (an
// outfit also dresses the sleeves), hides the one it replaces, registers new gear with the hero's
// EquipmentManager (and its menu list) and recomputes the gear bonuses.
[System.Serializable]
public class Garment : MonoBehaviour {
	public SpriteHitFlasher spriteHitFlasher;

	public virtual void Equip(Hero hero) {
		Garment previous = null;
		if (this is Outfit) {
			previous = hero.outfit;
			hero.outfit = (Outfit)this;
			Sprite sleeve = ((Outfit)this).sleeve;
			if (sleeve) {
				if (hero.rightSleeve) hero.rightSleeve.sprite = sleeve;
				if (hero.leftSleeve) hero.leftSleeve.sprite = sleeve;
			}
		}
		else if (this is Hat) {
			previous = hero.hat;
			hero.hat = (Hat)this;
		}
		else if (this is Pants) {
			previous = hero.pants;
			hero.pants = (Pants)this;
		}
		else if (this is Hair) {
			previous = hero.hair;
			hero.hair = (Hair)this;
		}
		if (previous && previous != this) previous.gameObject.SetActive(false);

		if (transform.parent != hero.transform) {
			transform.parent = hero.transform;
			transform.localPosition = Vector3.zero;
		}
		if (!gameObject.activeSelf) gameObject.SetActive(true);
		if (!spriteHitFlasher) spriteHitFlasher = GetComponent(typeof(SpriteHitFlasher)) as SpriteHitFlasher;
		if (!spriteHitFlasher) spriteHitFlasher = gameObject.AddComponent(typeof(SpriteHitFlasher)) as SpriteHitFlasher;

		if (this is Outfit && !hero.em.outfits.Contains((Outfit)this)) {
			hero.em.AcquireEquipment(gameObject);
			hero.ui.massiveGui.UpdateOutfitItems();
		}
		else if (this is Hat && !hero.em.hats.Contains((Hat)this)) {
			hero.em.AcquireEquipment(gameObject);
			hero.ui.massiveGui.UpdateHeadgearItems();
		}
		hero.passives.UpdateGearAmounts();
	}
}
