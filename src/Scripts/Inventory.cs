using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class Inventory : MonoBehaviour {
	public List<InventoryItem> items = new List<InventoryItem>();
	public Hero hero;
	public InventoryItem equippedItem;
	public AudioSource acquiredSpeech;
	public AudioClip spikedClubAcquiredClip;
	public AudioClip rocketLauncherAcquiredClip;
	public AudioClip grenadesAcquiredClip;
	public AudioClip katanaAcquiredClip;
	public AudioClip iceWandAcquiredClip;
	public AudioClip flamethrowerAcquiredClip;
	public AudioClip emeraldDaggerAcquiredClip;
	public AudioClip healthPotionAcquiredClip;
	public AudioClip antiStunPotionAcquiredClip;
	public bool showingHowToSwitchWeapons;
	public int switchCount;
	public InventoryType selectedInventoryType;
	public bool showingHowToSwitchInventoryType;
	public int inventoryTypeSwitchCount;
	public bool playAcquiredSpeech;

	#region Awake
	public void Awake () {
		// Replaces any inspector value with the Hero on this GameObject.
		hero = GetComponent<Hero>();
		selectedInventoryType = InventoryType.Weapons;
		// Lets pickup speech ignore AudioListener.volume.
		acquiredSpeech.ignoreListenerVolume = true;
	}
	#endregion

	#region Add Item to Inventory
	/// <summary>
	/// Adds an inventory item to inventory. One thing to note is that if the item is a weapon, its transform will be parented to the hero, but if it's a consumable, it won't be parented to the Hero, because then equipping it may bug out the game.
	/// </summary>
	/// <returns>The game object that corresponds to the InventoryItem's InventoryItem component (because we may end up adding some other targeted Weapon2 or Consumable instead of the desired item).</returns>
	/// <param name="item">Item.</param>
	public GameObject AddItemToInventory (InventoryItem item) {
		Weapon2 targetItem = item.GetComponent(typeof(Weapon2)) as Weapon2;
		Consumable targetConsumable = item.GetComponent(typeof(Consumable)) as Consumable;
		string newName = item.GetItemName();
		Texture sideTexture = null;
		// Speech clip and log texture are chosen by tag. Axe and unknown tags get no clip, so no
		// speech plays for them.
		switch (item.gameObject.tag) {
			case "Axe":
			acquiredSpeech.clip = null;
			sideTexture = hero.ui.combatLog.axeTexture;
			break;
			case "SpikedClub":
			acquiredSpeech.clip = spikedClubAcquiredClip;
			sideTexture = hero.ui.combatLog.spikedClubTexture;
			break;
			case "RocketLauncher":
			acquiredSpeech.clip = rocketLauncherAcquiredClip;
			sideTexture = hero.ui.combatLog.rocketLauncherTexture;
			break;
			case "BaseballGrenade":
			acquiredSpeech.clip = grenadesAcquiredClip;
			sideTexture = hero.ui.combatLog.grenadeTexture;
			break;
			case "Katana":
			acquiredSpeech.clip = katanaAcquiredClip;
			sideTexture = hero.ui.combatLog.katanaTexture;
			break;
			case "IceWand":
			acquiredSpeech.clip = iceWandAcquiredClip;
			sideTexture = hero.ui.combatLog.iceWandTexture;
			break;
			case "Flamethrower":
			acquiredSpeech.clip = flamethrowerAcquiredClip;
			sideTexture = hero.ui.combatLog.flamethrowerTexture;
			break;
			case "EmeraldDagger":
			acquiredSpeech.clip = emeraldDaggerAcquiredClip;
			sideTexture = hero.ui.combatLog.emeraldDaggerTexture;
			break;
			case "HealthPotion":
			acquiredSpeech.clip = healthPotionAcquiredClip;
			sideTexture = hero.ui.combatLog.healthPotionTexture;
			break;
			case "AntiStunPotion":
			acquiredSpeech.clip = antiStunPotionAcquiredClip;
			sideTexture = null;
			break;
			default:
			acquiredSpeech.clip = null;
			sideTexture = null;
			break;
		}
		EquipmentAttributes attrib = item.gameObject.GetComponent(typeof(EquipmentAttributes)) as EquipmentAttributes;
		// The clip is assigned even when not played, so acquiredSpeech.clip always reflects the
		// last pickup.
		if (acquiredSpeech.clip != null && playAcquiredSpeech == true) {
			hero.ui.vm.PlaySoundEffect(acquiredSpeech);
		}
		#region Targeted Weapon
		if (targetItem != null) {
			// Weapons are parented to the hero so they follow it while unequipped.
			targetItem.transform.parent = hero.transform;
			AddCombatLogEntryForGameObject(item.gameObject, newName, sideTexture);
			//we need to find the item at the beginning that is already equipped with exactly the same tag as my new item
			//we do this because we want a weapon to push other weapons it's equal to backwards.
			bool foundExactlyTheSameTag = false;
			int posInList = -1;
			// Finds where the new weapon goes. It goes before the first same-tag item of strictly
			// lower rarity, or else right after the run of same-tag items. With no same-tag item
			// it is appended. Example: [Axe r2, Axe r1, Katana] plus Axe r3 gives index 0; plus
			// Axe r1 gives index 2, ahead of Katana. Equal rarity lands behind the existing item.
			// Both items need an EquipmentAttributes.
			foreach (InventoryItem inventoryItem in items) {
				if (inventoryItem.gameObject.tag == targetItem.gameObject.tag) {
					foundExactlyTheSameTag = true;
					EquipmentAttributes itemTargetAttrib = inventoryItem.gameObject.GetComponent(typeof(EquipmentAttributes)) as EquipmentAttributes;
					if (attrib.rarity > itemTargetAttrib.rarity)
					{
						posInList = items.IndexOf(inventoryItem);
						break;
					}
				} else {
					if (foundExactlyTheSameTag == true) {
						posInList = items.IndexOf(inventoryItem);
						break;
					}
				}
			}
			if (posInList >= 0) {
				items.Insert(posInList, item);
			} else {
				items.Add(item);
			}
			// Auto-equips only the first item ever added, and does so silently.
			if (items.Count == 1) { //only do the below if there are no other items in the list
				Equip(targetItem.gameObject, false);
			}
			
			// The weapon wheel is only kept up to date with a single hero. A FlagBanner is never
			// put on the wheel.
			if (hero.ui.gameInfo.heroes.Count == 1) {
				if (targetItem.gameObject.tag != "FlagBanner") {
					int numTimesInWeaponWheel = 0;
					WeaponWheelSlot existingWeaponWheelSlot = null;
					InventoryItem existingItem = null;
					Weapon2 weaponOfHigherRarity = targetItem;
					// With auto-equip off, numTimesInWeaponWheel stays 0, so every new weapon gets
					// its own wheel slot.
					if (Hero.AutoEquipBetterLoot()) { //do the below stuff only if the auto equip better loot option is on.
						foreach (WeaponWheelSlot slot in hero.ui.weaponWheel.slots) {
							if (slot.correspondingInventoryItem != null) {
								if (slot.correspondingInventoryItem.gameObject.tag == item.gameObject.tag) {
									numTimesInWeaponWheel++;
									existingItem = slot.correspondingInventoryItem;
									existingWeaponWheelSlot = slot;
									// Compares by the chosen comparison attribute, not by rarity.
									// On a tie, weaponOfHigherRarity stays the new item.
									if ((slot.correspondingInventoryItem.GetComponent(typeof(EquipmentAttributes)) as EquipmentAttributes).GetValueOfChosenItemComparisonEquipmentAttributeType() > attrib.GetValueOfChosenItemComparisonEquipmentAttributeType()) {
										weaponOfHigherRarity = slot.correspondingInventoryItem.GetComponent(typeof(Weapon2)) as Weapon2;
									}
								}
							}
						}
					}
					// With exactly one same-tag item on the wheel, the new one takes its slot
					// unless the old one scores higher. With two or more, the wheel is left
					// unchanged.
					if (numTimesInWeaponWheel == 1) {
						if (weaponOfHigherRarity == targetItem) {
							hero.ui.weaponWheel.RemoveInventoryItemFromWheel(existingItem);
							hero.ui.weaponWheel.AddInventoryItemToWheel(item, existingWeaponWheelSlot);
						}
					} else if (numTimesInWeaponWheel == 0) {
						hero.ui.weaponWheel.AddInventoryItemToWheel(item, null);
					}
				}
			}
			item.CreatePanelItemForCategory(hero.ui.massiveGui.weaponsCat, hero, hero);
			return item.gameObject;
		#endregion
		#region Targeted Consumable
		} else if (targetConsumable != null) {
			// A consumable whose tag is already present is stacked: the existing quantity goes up
			// by 1 and the new object is destroyed. Callers must use the returned GameObject, not
			// item.
			if (items.Count > 0) {
				//we need to find the item at the beginning that is already equipped with exactly the same tag as my new item
				foreach (InventoryItem inventoryItem in items) {
					Consumable itemAsConsumable = inventoryItem.gameObject.GetComponent(typeof(Consumable)) as Consumable;
					if (itemAsConsumable != null) {
						if (targetConsumable.gameObject.tag == itemAsConsumable.gameObject.tag) {
							itemAsConsumable.quantity += 1;
							if (hero.ui.massiveGui.gameObject.activeSelf == false) {
								UpdateEquipmentText(false);
							}
							if (itemAsConsumable.equipSound != null && itemAsConsumable.equipSound.clip != null) {
								// Plays at the world origin at a tenth of the sfx level.
								AudioSource.PlayClipAtPoint(itemAsConsumable.equipSound.clip, Vector3.zero, hero.ui.vm.sfxLevel * 0.1f);
							}
							AddCombatLogEntryForGameObject(itemAsConsumable.gameObject, newName, sideTexture);
							Destroy(item.gameObject);
							return itemAsConsumable.gameObject;
						}
					}
				}
			}
			// Only reached when no stack of this tag exists yet.
			targetConsumable.hero = hero;
			targetConsumable.transform.parent = hero.transform;
			//The below if statement is for when there is no item of that tag equipped yet.
			if (targetConsumable.GetComponent(typeof(HealthPotion)) as HealthPotion != null) {
				if (items.Count > 0) {
					items.Insert(0, targetConsumable); //place the health potion in front of the anti-stun potion.
				} else {
					items.Add(targetConsumable);
				}
			} else if (targetConsumable.GetComponent(typeof(AntiStunPotion)) as AntiStunPotion != null) {
				if (items.Count > 0) {
					if (items[0].GetComponent(typeof(HealthPotion)) as HealthPotion != null) {
						items.Insert(1, targetConsumable);
					} else {
						items.Insert(0, targetConsumable);
					}
				} else {
					items.Add(targetConsumable);
				}
			}
			if (hero.ui.gameInfo.heroes.Count == 1) {
				hero.ui.weaponWheel.AddInventoryItemToWheel(item, null);
			}
			AddCombatLogEntryForGameObject(targetConsumable.gameObject, newName, sideTexture);
			// A freshly added stack always holds at least 1.
			if (targetConsumable.quantity < 1) {
				targetConsumable.quantity = 1;
			}
			MassiveGuiPanelItem initPanelItem = targetConsumable.CreatePanelItemForCategory(hero.ui.massiveGui.potionsCat, hero, hero);
			initPanelItem.detailText = targetConsumable.GetDescriptionForRightPanel();
			initPanelItem.actionText = "Equip";
			initPanelItem.mobileActionText = "Equip";
			initPanelItem.action = MassiveGuiPanelItemAction.Equip;
			return item.gameObject;
		}
		#endregion
		// Reached when the item has neither a Weapon2 nor a Consumable. Nothing is added, though
		// its speech clip may already have played.
		return null;
	}
	#endregion
	
	#region Add Combat Log Entry for Game Object
	public void AddCombatLogEntryForGameObject (GameObject go, string newName, Texture sideTexture) {
		string type = "obtained a";
		Weapon2 weaponComponent = go.GetComponent(typeof(Weapon2)) as Weapon2;
		if (weaponComponent != null) {
			type = "acquired the"; //acquired the <weapon>
		} else {
			// The article depends on an exact match of the display name.
			if (newName == "Anti-stun Potion") {
				type = "obtained an"; //obtained an <anti-stun>
			}
		}
		hero.ui.combatLog.AddEntryWithTextures("You " + type + " <color=" + CombatLog.GetHexColorFromString(newName) + ">" + newName + "</color>.", sideTexture, null, null);
	}
	#endregion
	
	#region Get random weapon
	public Weapon2 GetRandomWeapon () {
		List<Weapon2> weaponList = new List<Weapon2>();
		foreach (InventoryItem item in items) {
			Weapon2 newWeapon = item.gameObject.GetComponent(typeof(Weapon2)) as Weapon2;
			if (newWeapon != null) {
				weaponList.Add(newWeapon);
			}
		}
		if (weaponList.Count > 0) {
			// The int overload of Random.Range excludes the max, so the index is always valid.
			// Returns null when no item is a weapon.
			return weaponList[Random.Range(0, weaponList.Count)];
		}
		return null;
	}
	#endregion
	
	#region Get Weapon Count
	public int GetWeaponCount () {
		int weaponCount = 0;
		foreach (InventoryItem item in items) {
			Weapon2 newWeapon = item.gameObject.GetComponent(typeof(Weapon2)) as Weapon2;
			if (newWeapon != null) { //if that item is a weapon...
				weaponCount++;
			}
		}
		return weaponCount;
	}
	
	#endregion

	#region Equip
	public void Equip (GameObject go, bool playSound) {
		// Cancels every pending Invoke on this component, including a scheduled
		// FadeOutEquipmentText, so an old fade can't hide the new item's text.
		CancelInvoke ();
		//go now has to be an inventory item.
		Weapon2 targetItem = go.GetComponent(typeof(Weapon2)) as Weapon2;
		Consumable targetConsumable = go.GetComponent(typeof(Consumable)) as Consumable;
		FlagBanner oldFlagBanner = null;
		//here we unequip the last item the hero had equipped, if they have at least one weapon equipped.
		if (equippedItem != null) {
			// An active flag is taken down through UnequipInit rather than just being deactivated.
			if (equippedItem.gameObject.activeSelf == true) {
				oldFlagBanner = equippedItem.GetComponent(typeof(FlagBanner)) as FlagBanner;
				if (oldFlagBanner != null) {
					oldFlagBanner.UnequipInit();
				} else {
					equippedItem.gameObject.SetActive(false);
				}
			}
		}
		//after that, we switch to the item the user decided to switch to.
		if (targetItem != null) {
			//if the weapon we are equipping is a flag, do the following:
			if (targetItem.GetComponent(typeof(FlagBanner)) as FlagBanner != null) {
				// Remembers what was held so it can be restored once the flag is dropped.
				hero.inventoryItemHeldBeforePickingUpFlag = equippedItem;
			}
			equippedItem = targetItem; //this should be before the Init function call, since the Init function uses equippedItem.
			targetItem.gameObject.SetActive(true);
			if (targetItem.armToUse == ArmToUse.Right) {
				targetItem.transform.parent = hero.rightArm.transform;
			} else {
				targetItem.transform.parent = hero.leftArm.transform;
			}
			targetItem.transform.localPosition = targetItem.localPosition; //this is the localPosition that is dictated by the inspector.
			targetItem.Init (hero);
			//if the weapon is a flag, we finish its initializing here, since the flag is already in the hero's hand.
			oldFlagBanner = equippedItem.GetComponent(typeof(FlagBanner)) as FlagBanner;
			if (oldFlagBanner != null) {
				oldFlagBanner.EquipInit();
			}
			if (targetItem.equipSound != null) {
				if (playSound == true) {
					hero.ui.vm.PlaySoundEffect(targetItem.equipSound);
				}
			}
			switchCount++;
			if (hero.CanSubmitAchievements()) {
				EquipmentAttributes equippedAttrib = targetItem.GetComponent(typeof(EquipmentAttributes)) as EquipmentAttributes;
				if (equippedAttrib != null) {
					// Only rarities 5, 6 and 7 unlock an achievement.
					switch (equippedAttrib.rarity) {
						case 5:
						hero.ui.achievementHelper.SendMessage("LegendaryWeaponry");
						break;
						case 6:
						hero.ui.achievementHelper.SendMessage("MythicalWeaponry");
						break;
						case 7:
						hero.ui.achievementHelper.SendMessage("OtherworldlyWeaponry");
						break;
					}
				}
			}
		} else if (targetConsumable != null) {
			equippedItem = targetConsumable;
			targetConsumable.gameObject.SetActive(true);
			targetConsumable.Init(hero);
			if (playSound == true && targetConsumable.equipSound != null && targetConsumable.equipSound.clip != null) {
				hero.ui.vm.PlaySoundEffect(targetConsumable.equipSound);
			}
			switchCount++;
		}
		// On mobile with the big GUI closed, the text is refreshed on every equip.
		if (hero.mobileButtonArea != null && hero.ui.massiveGui.gameObject.activeSelf == false) {
			UpdateEquipmentText(true);
		} else {
			if (targetItem != null || targetConsumable != null) {
				if (equippedItem == targetItem || equippedItem == targetConsumable) {
					// Otherwise the text only shows for a sounded equip or when this is the only
					// item. Consumable text is never set to fade.
					if (playSound == true || items.Count == 1) {
						if (hero.ui.massiveGui.gameObject.activeSelf == false) {
							UpdateEquipmentText(targetConsumable == null);
						}
					}
				}
			}
		}
		hero.passives.UpdateGearAmounts();
	}
	#endregion

	#region Fade out equipment text
	public void FadeOutEquipmentText () {
		CancelInvoke ();
		hero.ui.heroEquipmentTextFadeOut.FadeOut();
	}
	#endregion
	
	#region Get List of All Items in Weapon Wheel
	public List<InventoryItem> GetListOfAllItemsInWeaponWheel () {
		List<InventoryItem> inventoryItems = new List<InventoryItem>();
		foreach (WeaponWheelSlot weaponWheelSlot in hero.ui.weaponWheel.slots) {
			if (weaponWheelSlot.correspondingInventoryItem != null) {
				inventoryItems.Add(weaponWheelSlot.correspondingInventoryItem);
			}
		}
		return inventoryItems;
	}
	#endregion

	#region Process Up Down Input
	public void ProcessUpDownInput () {
		if (hero.isAlive == true) {
			if (Time.timeScale > 0) {
				bool shieldBlockButtonIsPressed = HeroInput.GetAction(MimAction.ShieldBlock, hero);
				if (shieldBlockButtonIsPressed == false) {
					if (hero.CanDoStuff() == true) {
						if (hero.ui.weaponWheel.IsActive() == false) {
							// If the equipped item isn't in items (-1), up/down input does
							// nothing.
							int start = items.IndexOf(equippedItem);
							if (start != -1) {
								
								int newPos = 0;
								
								bool cycleWeaponUp = UserInput.CycleWeaponUp(hero);
								bool cycleWeaponDown = UserInput.CycleWeaponDown(hero);
								bool useWeaponWheelForUpDownNav = false;
								List<InventoryItem> weaponWheelSlotItems = null;
								// -10 marks "not navigating by wheel"; only wheel navigation sets
								// a value of 0 or more.
								int desiredIndex = -10;
								//don't add other controls here, use the CycleWeaponUp and CycleWeaponDown methods
								if (cycleWeaponUp == true) {
									// Up moves backward through the wheel but forward through
									// items. Both wrap around. Example: wheel index 0 of 4 goes to
									// 3; items index Count-1 goes to 0.
									if (hero.ui.gameInfo.heroes.Count == 1 && PlayerPrefs.GetInt("UpDownNavigatesWeaponWheel") == 1) {
										weaponWheelSlotItems = GetListOfAllItemsInWeaponWheel();
										if (weaponWheelSlotItems.Contains(equippedItem)) {
											useWeaponWheelForUpDownNav = true;
											desiredIndex = weaponWheelSlotItems.IndexOf(equippedItem);
											desiredIndex--;
											if (desiredIndex < 0) {
												desiredIndex = weaponWheelSlotItems.Count - 1;
											}
										}
									}
									if (useWeaponWheelForUpDownNav == false) {
										if (start != items.Count - 1) {
											newPos = start + 1;
										} else {
											newPos = 0;
										}
									}
								} else if (cycleWeaponDown == true) {
									if (hero.ui.gameInfo.heroes.Count == 1 && PlayerPrefs.GetInt("UpDownNavigatesWeaponWheel") == 1) {
										weaponWheelSlotItems = GetListOfAllItemsInWeaponWheel();
										if (weaponWheelSlotItems.Contains(equippedItem)) {
											useWeaponWheelForUpDownNav = true;
											desiredIndex = weaponWheelSlotItems.IndexOf(equippedItem);
											desiredIndex++;
											if (desiredIndex > weaponWheelSlotItems.Count - 1) {
												desiredIndex = 0;
											}
										}
									}
									if (useWeaponWheelForUpDownNav == false) {
										if (start != 0) {
											newPos = start - 1;
										} else {
											newPos = items.Count - 1;
										}
									}
								}
								// Maps the wheel target back to its index in items.
								if (desiredIndex >= 0) {
									InventoryItem boundItem = weaponWheelSlotItems[desiredIndex];
									newPos = items.IndexOf(boundItem);
								}

								if (cycleWeaponUp == true || cycleWeaponDown == true) {
									// Unity's overloaded == treats destroyed objects as null. The
									// dead entry is removed and input is processed again against
									// the shorter list.
									if (items[newPos] != null && items[newPos].gameObject != null) {
										// Equip sound only plays when there is something to switch
										// between.
										Equip(items[newPos].gameObject, items.Count > 1);
									} else {
										//the item at that position no longer exists, so we remove its entry and try again.
										Debug.LogWarning("Destroying a hero.inventory.items entry because its GameObject doesn't exist. Index was " + newPos + ".");
										items.RemoveAt(newPos);
										ProcessUpDownInput();
									}
								}
							}
						}
					}
				}
			}
		}
	}
	#endregion

	#region Update
	public void Update () {
		ProcessUpDownInput();
	}
	#endregion

	#region Update Equipment Text
	public void UpdateEquipmentText (bool fadeOut) {
		if (hero.mobileMovementArea != null) {
			fadeOut = false;  //you do not want this stuff fading when you're using the mobile.
		}
		// With several players each hero uses its own HUD. Player numbers start at 1.
		if (hero.ui.gameInfo.playerNames.Count > 1) {
			PlayerHud newPlayerHud = hero.ui.playerHudManager.huds[hero.player.number - 1];
			EquipmentAttributes a = equippedItem.GetComponent(typeof(EquipmentAttributes)) as EquipmentAttributes;
			if (a != null) {
				newPlayerHud.itemPopUp.SetText(a.equipmentName, a.GetRarityColorColor(), a.rarity, a.condensedDescription, a.gameObject, hero);
			} else { //it was a potion that was equipped.
				Consumable consumableComponent = equippedItem.GetComponent(typeof(Consumable)) as Consumable;
				newPlayerHud.itemPopUp.SetText(equippedItem.gameObject.name, Color.white, 0, consumableComponent == null ? null : consumableComponent.description, equippedItem.gameObject, hero);
			}
		} else {
			// Cancels any earlier fade before the text is shown again.
			CancelInvoke ();
			HeroEquipmentText t = hero.ui.heroEquipmentText.GetComponent(typeof(HeroEquipmentText)) as HeroEquipmentText;
			Weapon2 weaponComponent = equippedItem.GetComponent(typeof(Weapon2)) as Weapon2;
			Consumable consumableComponent = equippedItem.GetComponent(typeof(Consumable)) as Consumable;
			if (weaponComponent != null) {
				EquipmentAttributes attrib = equippedItem.GetComponent(typeof(EquipmentAttributes)) as EquipmentAttributes;
				if (attrib != null) {
					t.SetText(attrib.equipmentName, attrib.GetRarityColorColor(), attrib.rarity, attrib.condensedDescription, attrib.gameObject, hero); //just in case.
				} else {
					t.SetText(equippedItem.gameObject.name, Color.white, 0, null, equippedItem.gameObject, hero);
				}
			} else if (consumableComponent != null) {
				t.SetText(consumableComponent.gameObject.name, Color.white, 0, consumableComponent.description, consumableComponent.gameObject, hero);
			}
			hero.ui.heroEquipmentTextFadeOut.StopFading();
			if (t.gameObject.activeSelf == false) {
				t.gameObject.SetActive (true);
			}
			if (fadeOut == true) {
				CancelInvoke ();
				// Invoke looks the method up by name, so renaming FadeOutEquipmentText silently
				// stops the fade.
				Invoke ("FadeOutEquipmentText", 4.5f);
			}
		}
	}
	#endregion
	
	#region Process Depleted Consumable
	public void ProcessDepletedConsumable () {
		// Requires equippedItem to be in items and to be a Consumable.
		int oldPosInList = items.IndexOf(equippedItem);
		int newPos;
		Consumable depletedConsumable = items[oldPosInList].GetComponent(typeof(Consumable)) as Consumable;
		//Do this just in case, but it shouldn't really be necessary:
		hero.ui.weaponWheel.RemoveInventoryItemFromWheel(depletedConsumable);
		// The next item is chosen and equipped while the depleted one is still in the list, and
		// only then is the old index removed. Example: [HP, AS, Axe] with HP depleted equips AS,
		// then removes index 0. The last item wraps to 0. With a single item nothing else is
		// equipped.
		if (items.Count > 1) {
			//have equippedItem switch to the next weapon in queue
			if (oldPosInList == items.Count - 1) {
				newPos = 0;
			} else {
				newPos = oldPosInList + 1;
			}
			Equip(items[newPos].gameObject, true);
		}
		items.RemoveAt(oldPosInList);
		hero.ui.massiveGui.potionsCat.DestroyPanelItemBelongingToGameObject(depletedConsumable.gameObject);
		Destroy (depletedConsumable.gameObject);
	}
	#endregion
}
