// The equipment menus and the merchant: buying and selling at the home merchant, the prices and
// refusals, and equipping gear from the inventory menu.
using System.Linq;
using UnityEngine;
using Xunit;

public class ShopTests
{
	// Talks to the home merchant and lets the talk end in its menu.
	static MassiveGui OpenShop(Hero hero)
	{
		hero.transform.position = new Vector3(6, -3, 0);
		Game.Frames(2);
		// E is pressed after two frames at this spot, which starts hero.currentConversation.
		Game.Frames(1, KeyCode.E);
		Conversation c = hero.currentConversation;
		// Waits up to 400 frames, until the bubble's shown text equals its full words; Return then
		// closes the talk, and 30 frames pass.
		for (int i = 0; i < 400 && !(c.currentSpeechBubble && c.currentSpeechBubble.text.text == c.currentSpeechBubble.words); i++)
			Game.Frames(1);
		Game.Frames(1, KeyCode.Return);
		Game.Frames(30);
		return hero.ui.massiveGui;
	}

	// Moves the selection down n times, then confirms.
	static void Choose(int down)
	{
		// Each S press is followed by a frame with no key, so every press counts on its own.
		for (int i = 0; i < down; i++) { Game.Frames(1, KeyCode.S); Game.Frames(1); }
		Game.Frames(1, KeyCode.Return);
		Game.Frames(1);
	}

	// Selects the current category's item at index and confirms it.
	static void Select(MassiveGui mg, int index)
	{
		mg.currentCategory.SetSelectedItem(mg.currentCategory.items[index]);
		Game.Frames(1, KeyCode.Return);
		Game.Frames(1);
	}

	static int Price(GameObject go)
	{
		// The price is the MerchantValue coins plus the surcharge that MassiveGui computes from
		// the item's EquipmentAttributes.
		return ((MerchantValue)go.GetComponent(typeof(MerchantValue))).coins + MassiveGui.GetExtraCoinCostWhenBuyingSomething((EquipmentAttributes)go.GetComponent(typeof(EquipmentAttributes)));
	}

	static string Alert(MassiveGui mg)
	{
		return mg.alert.textShadow.text;
	}

	[Fact]
	public void TheHeroBuysAndSellsAtTheHomeMerchant()
	{
		Hero hero = Game.Start();
		hero.coins = 5000;
		MassiveGui mg = OpenShop(hero);
		Merchant m = hero.homeTownMerchant;
		// Choose(0) opens the merchant's items, and the first of them is the Health Potion.
		Choose(0);
		Assert.Equal("Health Potion", mg.currentCategory.items[0].textOrig);
		GameObject club = m.itemsForSale[2];
		int price = Price(club);
		// Buys the item at index 2 for its full price.
		Choose(2);
		Assert.Equal(5000 - price, hero.coins);
		Assert.Contains((InventoryItem)club.GetComponent(typeof(InventoryItem)), hero.inventory.items);
		Assert.Equal("Purchase complete.", Alert(mg));
		Game.Frames(1, KeyCode.Escape);
		Game.Frames(1);
		Choose(1);
		Assert.Equal(m.heroItemsCat, mg.currentCategory);
		GameObject axe = mg.currentCategory.items[1].correspondingGameObject;
		// Selling pays 40 percent of the purchase price, rounded: a 250-coin axe sells for 100.
		int sale = Mathf.RoundToInt(Merchant.GetPurchasePriceOfObject(axe, MerchantType.Home) * 0.4f);
		Choose(1);
		Assert.Equal(5000 - price + sale, hero.coins);
		Assert.DoesNotContain((InventoryItem)axe.GetComponent(typeof(InventoryItem)), hero.inventory.items);
		Game.Frames(1, KeyCode.Escape);
		Game.Frames(1);
		// The bought club has left itemsForSale, so index 2 now holds a shield; its price is added
		// so that buying it leaves the coins where they were.
		Shield shield = (Shield)m.itemsForSale[2].GetComponent(typeof(Shield));
		hero.coins += Price(shield.gameObject);
		Select(mg, 0);
		Select(mg, 2);
		Game.Frames(1, KeyCode.Escape);
		Game.Frames(1);
		Game.Frames(1, KeyCode.Escape);
		Game.Frames(30);
		Game.Frames(1, KeyCode.I);
		Game.Frames(30);
		Select(mg, 0);
		// The sold axe no longer appears among the menu's items.
		Assert.DoesNotContain(axe, mg.currentCategory.items.Select(i => i.correspondingGameObject));
		Game.Frames(1, KeyCode.Escape);
		Game.Frames(1);
		Select(mg, 2);
		Select(mg, 0);
		Select(mg, 1);
		Assert.Equal("Shield equipped.", Alert(mg));
		Assert.Same(shield, hero.shield);
		Assert.Empty(Game.Errors);
	}

	[Fact]
	public void PurchasesCostTheRaritySurchargeAndAreRefusedWithoutFundsOrUnderPunishment()
	{
		Hero hero = Game.Start();
		MassiveGui mg = OpenShop(hero);
		Merchant m = hero.homeTownMerchant;
		Choose(0);
		GameObject shield = m.itemsForSale[3];
		EquipmentAttributes ea = (EquipmentAttributes)shield.GetComponent(typeof(EquipmentAttributes));
		ea.rarity = 3;
		// The base price plus 199 coins is one coin short.
		hero.coins = ((MerchantValue)shield.GetComponent(typeof(MerchantValue))).coins + 199;
		Choose(3);
		Assert.Equal("Insufficient funds.", Alert(mg));
		Assert.NotSame(shield.GetComponent(typeof(Shield)), hero.shield);
		hero.coins += 1;
		Game.Frames(1, KeyCode.Return);
		Game.Frames(1);
		// Coins reach exactly 0, so the rarity-3 surcharge is 200 here.
		Assert.Equal(0, hero.coins);
		Assert.Same(shield.GetComponent(typeof(Shield)), hero.shield);
		// A bought item leaves the merchant's list.
		Assert.DoesNotContain(shield, m.itemsForSale);
		hero.coins = 1000;
		// The punishment is added straight to active, not through TogglePunishment; item 0 in the
		// buy list is the Health Potion.
		hero.ui.punisher.finalPunishments.active.Add(new Punishment { description = Punishments.descriptions[5] });
		mg.currentCategory.SetSelectedItem(mg.currentCategory.items[0]);
		Game.Frames(1, KeyCode.Return);
		Game.Frames(1);
		Assert.Equal("No healing potions allowed.", Alert(mg));
		Assert.Equal(1000, hero.coins);
		Assert.Empty(Game.Errors);
	}

	[Fact]
	public void TheLastWeaponShieldOrOutfitIsNotSold()
	{
		Hero hero = Game.Start();
		MassiveGui mg = OpenShop(hero);
		Choose(1);
		int coins = hero.coins;
		// Selling is refused for the hero's only weapon, shield and outfit, each with its own
		// line, and no coins change.
		foreach (var (index, line) in new[] { (1, "Can't sell your only weapon."), (2, "Can't sell your only shield."), (3, "Can't sell your only outfit.") }) {
			Select(mg, index);
			Assert.Equal(line, Alert(mg));
		}
		Assert.Equal(coins, hero.coins);
		Assert.Empty(Game.Errors);
	}

	[Fact]
	public void EachKindOfGearIsEquippedFromTheMenu()
	{
		Hero hero = Game.Start();
		hero.coins = 10000;
		MassiveGui mg = OpenShop(hero);
		Choose(0);
		// Buys from the end first, 4, then 3, then 2, because each purchase leaves the list and
		// would shift the later indices.
		Select(mg, 4);
		Select(mg, 3);
		Select(mg, 2);
		Shield oldShield = hero.em.shields[0];
		Outfit oldOutfit = hero.em.outfits[0];
		Weapon2 axe = (Weapon2)hero.inventory.items[1];
		// The bought shield and outfit are put on at once, and the axe is no longer the equipped
		// item.
		Assert.NotSame(oldShield, hero.shield);
		Assert.NotSame(oldOutfit, hero.outfit);
		Assert.NotSame(axe, hero.inventory.equippedItem);
		Hat[] hats = { NewHat(), NewHat() };
		hats[0].Equip(hero);
		// hats[1] is equipped last, so equipping from the menu has to switch back to hats[0].
		hats[1].Equip(hero);
		Game.Frames(1, KeyCode.Escape);
		Game.Frames(1);
		Game.Frames(1, KeyCode.Escape);
		Game.Frames(30);
		// For inventory categories 0, 2, 3 and 4, the first entry is equipped, each with its own
		// alert.
		foreach (var (category, down, alert) in new[] { (0, 0, "Item equipped."), (2, 0, "Shield equipped."), (3, 0, "Outfit equipped."), (4, 0, "Headgear equipped.") }) {
			Game.Frames(1, KeyCode.I);
			Game.Frames(30);
			Select(mg, category);
			Select(mg, down);
			Assert.Equal(alert, Alert(mg));
			Game.Frames(1, KeyCode.Escape);
			Game.Frames(1);
			Game.Frames(1, KeyCode.Escape);
			Game.Frames(30);
		}
		// The first entries in the menu were the axe, the old shield, the old outfit and the first
		// hat.
		Assert.Same(axe, hero.inventory.equippedItem);
		Assert.Same(oldShield, hero.shield);
		Assert.Same(oldOutfit, hero.outfit);
		Assert.Same(hats[0], hero.hat);
		Assert.Empty(Game.Errors);
	}

	static Hat NewHat()
	{
		// Creates a bare GameObject with only a Hat component.
		return (Hat)new GameObject("Hat").AddComponent(typeof(Hat));
	}
}
