using UnityEngine;
using System.Collections.Generic;

// A merchant NPC (the home town merchant, or one found in a jail cell). Talking to it opens its menu
// (ShowMerchantInventory): "Buy..." lists itemsForSale, "Sell..." lists the hero's gear and potions.
// Its stock is rolled by InitWithType, and again when needToReinit is set (new level, level-up).
[System.Serializable]
public class Merchant : MonoBehaviour {
	public Hero hero;
	public MerchantType type;
	public bool needToReinit;
	public List<GameObject> itemsForSale = new List<GameObject>();
	public MassiveGuiCategory mainCat;
	public MassiveGuiCategory merchantItemsCat;
	public MassiveGuiCategory heroItemsCat;

	public virtual void InitWithType(MerchantType newType, Hero newHero) {
		type = newType;
		hero = newHero;
		needToReinit = false;
		MassiveGui mg = hero.ui.massiveGui;

		if (!mainCat) {
			mainCat = mg.CreateCategory("Merchant", "Merchant");
			merchantItemsCat = mg.CreateCategory("Buy", "Buy");
			merchantItemsCat.parentCategory = mainCat;
			heroItemsCat = mg.CreateCategory("Sell", "Sell");
			heroItemsCat.parentCategory = mainCat;
			mainCat.merchant = this;
			merchantItemsCat.merchant = this;
			heroItemsCat.merchant = this;

			MassiveGuiPanelItem buyItem = mg.leftPanel.CreateItem("Buy...", "#ffffff", "Browse the merchant's wares.", null, mainCat, null);
			buyItem.actionText = "Browse wares";
			buyItem.mobileActionText = "Browse Wares";
			buyItem.categoryToActivate = merchantItemsCat;
			MassiveGuiPanelItem sellItem = mg.leftPanel.CreateItem("Sell...", "#ffffff", "Sell your items to the merchant.", null, mainCat, null);
			sellItem.actionText = "Sell items";
			sellItem.mobileActionText = "Sell Items";
			sellItem.categoryToActivate = heroItemsCat;
		}

		foreach (GameObject old in itemsForSale) {
			if (old) Destroy(old);
		}
		itemsForSale.Clear();

		// One potion, and gear rolled at a random rarity (a jailed merchant carries the better goods).
		PrefabMaster pm = hero.ui.prefabMaster;
		AddItemForSale(pm.healthPotion, 0);
		int minRarity = (type == MerchantType.Jail) ? 2 : 1;
		int maxRarity = (type == MerchantType.Jail) ? 6 : 4;
		AddItemForSale(pm.axe, UnityEngine.Random.Range(minRarity, maxRarity + 1));
		AddItemForSale(pm.spikedClub, UnityEngine.Random.Range(minRarity, maxRarity + 1));
		AddItemForSale(pm.defaultShield, UnityEngine.Random.Range(minRarity, maxRarity + 1));
		AddItemForSale(pm.treasureHunterOutfit, UnityEngine.Random.Range(minRarity, maxRarity + 1));

		merchantItemsCat.DestroyPanelItems();
		foreach (GameObject go in itemsForSale) mg.CreatePanelItemForEquippableObject(go, merchantItemsCat, hero);
	}

	protected virtual void AddItemForSale(GameObject prefab, int rarity) {
		if (!prefab) return;
		GameObject go = (GameObject)UnityEngine.Object.Instantiate(prefab);
		go.SetActive(false);
		go.transform.parent = transform;
		if (rarity > 0) {
			EquipmentAttributes ea = (EquipmentAttributes)go.GetComponent(typeof(EquipmentAttributes));
			if (!ea) ea = (EquipmentAttributes)go.AddComponent(typeof(EquipmentAttributes));
			ea.AssignRandomAttributes(rarity, hero);
		}
		itemsForSale.Add(go);
	}

	public virtual void OnEnable() {
		if (needToReinit && hero) InitWithType(type, hero);
	}

	// Rebuilds the "Sell" list from what the hero carries.
	public virtual void CreateHeroItemsCatAndPanelItems() {
		MassiveGui mg = hero.ui.massiveGui;
		heroItemsCat.DestroyPanelItems();
		foreach (InventoryItem ii in hero.inventory.items) {
			if (ii && ii.gameObject.tag != "FlagBanner" && (ii.GetComponent(typeof(Weapon2)) || ii.GetComponent(typeof(Consumable)))) mg.CreatePanelItemForEquippableObject(ii.gameObject, heroItemsCat, hero);
		}
		foreach (Shield s in hero.em.shields) {
			if (s) mg.CreatePanelItemForEquippableObject(s.gameObject, heroItemsCat, hero);
		}
		foreach (Outfit o in hero.em.outfits) {
			if (o) mg.CreatePanelItemForEquippableObject(o.gameObject, heroItemsCat, hero);
		}
		foreach (Hat h in hero.em.hats) {
			if (h) mg.CreatePanelItemForEquippableObject(h.gameObject, heroItemsCat, hero);
		}
	}

	// Base price: by rarity and attribute points for gear, fixed for potions; a jailed merchant asks half.
	public static int GetPurchasePriceOfObject(GameObject go, MerchantType merchantType) {
		int price = 25;
		EquipmentAttributes ea = (EquipmentAttributes)go.GetComponent(typeof(EquipmentAttributes));
		if (ea) {
			int points = 0;
			foreach (EquipmentAttribute a in ea.attributes) points += a.value;
			price = 50 * ea.rarity + 10 * points;
		}
		else if (go.GetComponent(typeof(Consumable))) price = 75;
		if (merchantType == MerchantType.Jail) price = Mathf.RoundToInt(price * 0.5f);
		return price;
	}
}
