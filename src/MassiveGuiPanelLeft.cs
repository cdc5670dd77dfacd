/// <summary>
/// Lays out, pages and relabels the items of the current menu category inside this panel's
/// background, and creates new items from a prefab. UpdateItemPositions first walks every item in
/// list order, sizing and stacking its background, text, shadow text and icon, and giving each a
/// page number as rows fill up. If the category has a selected item, a second walk rebuilds the
/// labels of items on that item's page from saved PlayerPrefs values, hero input settings and
/// equipment comparisons, shows only that page, and redraws the page dots. CreateItem clones
/// itemPrefab, fills it in and appends it to category.items, so the order of that list sets both
/// row position and paging.
/// </summary>
[System.Serializable]
public class MassiveGuiPanelLeft : MassiveGuiPanel
{
	public MassiveGuiPanelItemSelector selector;
	/// <summary>
	/// Cloned by CreateItem; the clone must carry a MassiveGuiPanelItem component, because the cast
	/// result is used at once.
	/// </summary>
	public UnityEngine.GameObject itemPrefab;
	public UnityEngine.AudioSource itemSelectSound;
	public UnityEngine.AudioSource itemUpDownSound;
	public UnityEngine.AudioSource backSound;
	/// <summary>
	/// Row of page dots, cleared whenever there is no selected item and left empty when there is
	/// only one page.
	/// </summary>
	public UnityEngine.GUIText pageIndicator;

	/// <summary>
	/// The first pass places every item; the second pass touches labels and visibility only for the
	/// selected item's page, so items on other pages keep the plain textOrig labels set in the
	/// first pass.
	/// </summary>
	public override void UpdateItemPositions()
	{
		// pixelOffset and pixelInset are structs, so each change is made on a copy and written
		// back. The indicator sits 17 pixels above the bottom of the panel background and is
		// centred on its screen rect.
		var pos = this.pageIndicator.pixelOffset;
		pos.y = background.pixelInset.y + 17f;
		this.pageIndicator.pixelOffset = pos;
		var pos2 = this.pageIndicator.pixelOffset;
		pos2.x = background.GetScreenRect().center.x;
		this.pageIndicator.pixelOffset = pos2;



		var spacingX = 5;
		var spacingY = 5;
		var padding = 2;
		var itemHeight = 0;
		var numItems = 0;
		var page = 0;
		// -1 means not yet computed; it is filled in from the first item's height.
		var perPage = -1;
		
		foreach(MassiveGuiPanelItem mgpi in massiveGui.currentCategory.items)
		{
			mgpi.page = page;
			// Resetting to textOrig keeps markers, colour tags and ellipses from an earlier call
			// from piling up.
			mgpi.text.text = mgpi.textOrig;
			mgpi.textShadow.text = mgpi.textOrig;
			
			var rect = mgpi.background.pixelInset;
			// Item width is the panel width less the spacing and padding on both sides, e.g. a
			// 300-pixel panel gives 300 - 10 - 4 = 286.
			rect.width = (background.pixelInset.width - spacingX*2f - padding*2f);
			mgpi.background.pixelInset = rect;

			var rect2 = mgpi.background.pixelInset;
			rect2.x = background.pixelInset.x + spacingX + padding;
			mgpi.background.pixelInset = rect2;

			// Row pitch is the item height plus spacingY, truncated to a whole number.
			itemHeight = (int)(mgpi.background.pixelInset.height + spacingY);

			var rect3 = mgpi.background.pixelInset;
			// Rows stack down from the top of the panel, and numItems is the row index within the
			// current page. With panel y 0, height 400 and item height 40 (pitch 45), row 0 lands
			// at 400 - 45 - 2 = 353 and row 1 at 308.
			rect3.y = background.pixelInset.y + background.pixelInset.height - ((numItems+1) * itemHeight) - padding;
			mgpi.background.pixelInset = rect3;

			var rect4 = mgpi.background.pixelInset;
			rect4.width = UnityEngine.Mathf.RoundToInt(mgpi.background.pixelInset.width);
			mgpi.background.pixelInset = rect4;

			var rect5 = mgpi.background.pixelInset;
			rect5.height = UnityEngine.Mathf.RoundToInt(mgpi.background.pixelInset.height);
			mgpi.background.pixelInset = rect5;


			if(perPage == -1)
			{
				// Computed once, from the first item only. With panel height 400, item height 40
				// and padding 2: (400 - 65.25) / 42 - 1 = 6.97, floored to 6.
				perPage = UnityEngine.Mathf.FloorToInt((background.pixelInset.height - 55.25f - 10f) / (mgpi.background.pixelInset.height + padding) - 1);
			}
			numItems++;

			// Text sits 16 pixels in from the item's left edge and 21 above its bottom. The shadow
			// is then placed 1 pixel right of and 2 below the text.
			var rect6 = mgpi.text.pixelOffset;
			rect6.x = mgpi.background.pixelInset.x + 16;
			mgpi.text.pixelOffset = rect6;

			var rect7 = mgpi.text.pixelOffset;
			rect7.y = mgpi.background.pixelInset.y + 21f;
			mgpi.text.pixelOffset = rect7;

			var rect8 = mgpi.textShadow.pixelOffset;
			rect8.x = mgpi.text.pixelOffset.x + 1;
			mgpi.textShadow.pixelOffset = rect8;

			var rect9 = mgpi.textShadow.pixelOffset;
			rect9.y = mgpi.text.pixelOffset.y - 2;
			mgpi.textShadow.pixelOffset = rect9;

			// An active icon shifts the text and shadow 20 pixels right and 1 up. The icon sits at
			// 3, 6 inside the background, and its shadow is 10 pixels left of and below it.
			if(mgpi.icon.gameObject.activeSelf)
			{
				var rect10 = mgpi.text.pixelOffset;
				rect10.x += 20;
				mgpi.text.pixelOffset = rect10;

				var rect11 = mgpi.textShadow.pixelOffset;
				rect11.x += 20;
				mgpi.textShadow.pixelOffset = rect11;

				var rect12 = mgpi.text.pixelOffset;
				rect12.y += 1;
				mgpi.text.pixelOffset = rect12;

				var rect13 = mgpi.textShadow.pixelOffset;
				rect13.y += 1;
				mgpi.textShadow.pixelOffset = rect13;


				var rect14 = mgpi.icon.pixelInset;
				rect14.x = mgpi.background.pixelInset.x + 3f;
				mgpi.icon.pixelInset = rect14;


				var rect15 = mgpi.icon.pixelInset;
				rect15.y = mgpi.background.pixelInset.y + 6f;
				mgpi.icon.pixelInset = rect15;



				var rect16 = mgpi.iconShadow.pixelInset;
				rect16.x = mgpi.icon.pixelInset.x - 10f;
				mgpi.iconShadow.pixelInset = rect16;

				var rect17 = mgpi.iconShadow.pixelInset;
				rect17.y = mgpi.icon.pixelInset.y - 10f;
				mgpi.iconShadow.pixelInset = rect17;
			}

			// These are exact float comparisons with the text component's lineSpacing, so only
			// those exact values get the extra lift.
			if(mgpi.text.lineSpacing == 0.8f)
			{
				if(mgpi.action != MassiveGuiPanelItemAction.ReturnToParentMenu)
				{
					var rect18 = mgpi.text.pixelOffset;
					rect18.y += 11f;
					mgpi.text.pixelOffset = rect18;

					var rect19 = mgpi.textShadow.pixelOffset;
					rect19.y += 11f;
					mgpi.textShadow.pixelOffset = rect19;
				}
			}
			else if(mgpi.text.lineSpacing == 1.05f)
			{
				if(mgpi.correspondingGameObject)
				{
					var rect20 = mgpi.text.pixelOffset;
					rect20.y += 12f;
					mgpi.text.pixelOffset = rect20;

					var rect21 = mgpi.textShadow.pixelOffset;
					rect21.y += 12f;
					mgpi.textShadow.pixelOffset = rect21;
				}
				else
				{
					var rect22 = mgpi.text.pixelOffset;
					rect22.y += 1f;
					mgpi.text.pixelOffset = rect22;

					var rect23 = mgpi.textShadow.pixelOffset;
					rect23.y += 1f;
					mgpi.textShadow.pixelOffset = rect23;
				}
			}

			// A page change takes effect on the next item, so each page holds perPage + 1 rows.
			// With perPage 6, items 0 to 6 get page 0, and item 7 gets page 1 at row 0.
			if(numItems > perPage)
			{
				page++;
				
				numItems=0;
			}
			
		}
		
		if(massiveGui.currentCategory.selectedItem)
		{
			var selectedPage = massiveGui.currentCategory.selectedItem.page;
			foreach(MassiveGuiPanelItem mgpi in massiveGui.currentCategory.items)
			{
				if(mgpi.page == selectedPage)
				{
					if(mgpi.action == MassiveGuiPanelItemAction.SelectAttributeForItemComparison)
					{
						// The saved comparison attribute defaults to
						// INTERNAL_TotalAttributePoints. The matching entry gets a green bullet in
						// the main text and a plain bullet in the shadow.
						var chosenAttributeType = (EquipmentAttributeType)UnityEngine.PlayerPrefs.GetInt("ChosenItemComparisonAttributeType", (int)EquipmentAttributeType.INTERNAL_TotalAttributePoints);
						var unselectedString = string.Empty;
						var selectedString = string.Empty;
						if(chosenAttributeType == mgpi.autoEquip_EquipmentAttributeType)
						{
							unselectedString = "<color=#05cb00>•</color> " + mgpi.defaultTextString;
							selectedString = "• " + mgpi.defaultTextString;
						}
						else
						{
							unselectedString = mgpi.defaultTextString;
							selectedString = unselectedString;
						}
						
						if(mgpi.text.text != unselectedString) 
						{
							mgpi.text.text = unselectedString;
							mgpi.textShadow.text = selectedString;
						}
					}
					else if(mgpi.action == MassiveGuiPanelItemAction.ToggleAutoEquipOnOrOff)
					{
						// A missing key reads as 0, so the label shows Off until the preference is
						// set to 1.
						if(UnityEngine.PlayerPrefs.GetInt("AutoEquipBetterLoot") == 1)
						{
							mgpi.text.text = "Auto-equip better loot: On";
							mgpi.textShadow.text = "Auto-equip better loot: On";
						}
						else
						{
							mgpi.text.text = "Auto-equip better loot: Off";
							mgpi.textShadow.text = "Auto-equip better loot: Off";
						}
					}
					
					
					// Trims while the text's right edge is past 7 pixels inside the background's
					// right edge and at least 5 characters remain. "Longsword" becomes
					// "Longswor...", then "Longswo...", because an existing "..." is dropped with
					// one more character before it is added back.
					while(mgpi.text.GetScreenRect().xMax > mgpi.background.GetScreenRect().xMax - 7 && mgpi.text.text.Length >= 5)
					{
						if(mgpi.text.text.Substring(mgpi.text.text.Length - 3) == "...")
							mgpi.text.text = mgpi.text.text.Substring(0, mgpi.text.text.Length - 4) + "...";
						else
							mgpi.text.text = mgpi.text.text.Substring(0, mgpi.text.text.Length - 1) + "...";
					}
					// The shadow copies the trimmed text before any colour tags are added below.
					mgpi.textShadow.text = mgpi.text.text;
					
					if(mgpi.action == MassiveGuiPanelItemAction.ToggleAutoEquipOnOrOff)
					{
						// Only the main text gets the green or red colouring; the shadow keeps the
						// plain words.
						mgpi.text.text = mgpi.text.text.Replace("Auto-equip better loot: On", "Auto-equip better loot: <color=#05cb00>On</color>");
						mgpi.text.text = mgpi.text.text.Replace("Auto-equip better loot: Off", "Auto-equip better loot: <color=#cb0000>Off</color>");
					}
					else if(mgpi.action == MassiveGuiPanelItemAction.SetAntiAliasing)
					{
						// The bullet marks the option whose amount equals the saved
						// AntiAliasingAmount.
						if(UnityEngine.PlayerPrefs.GetInt("AntiAliasingAmount") == mgpi.antiAliasingAmount)
							mgpi.text.text = "<color=#05cb00>•</color> " + mgpi.antiAliasingAmount + "x Anti-aliasing";
						else
							mgpi.text.text = mgpi.antiAliasingAmount + "x Anti-aliasing";
						mgpi.textShadow.text = mgpi.text.text;
					}
					else if(mgpi.action == MassiveGuiPanelItemAction.UseKeyboard)
					{
						// Only the entry matching the hero's current input type gets the bullet,
						// so exactly one of the three input entries is marked.
						if(massiveGui.hero.GetPlayerInputType() == LocalCoopSetupInputType.Keyboard)
							mgpi.text.text = "<color=#05cb00>•</color> Keyboard & Mouse";
						else
							mgpi.text.text = "Keyboard & Mouse";
						mgpi.textShadow.text = mgpi.text.text;
					}
					else if(mgpi.action == MassiveGuiPanelItemAction.UseXboxGamepad)
					{
						if(massiveGui.hero.GetPlayerInputType() == LocalCoopSetupInputType.Xbox)
							mgpi.text.text = "<color=#05cb00>•</color> Xbox Gamepad";
						else
							mgpi.text.text = "Xbox Gamepad";
						mgpi.textShadow.text = mgpi.text.text;
					}
					else if(mgpi.action == MassiveGuiPanelItemAction.UsePlayStationGamepad)
					{
						if(massiveGui.hero.GetPlayerInputType() == LocalCoopSetupInputType.PlayStation)
							mgpi.text.text = "<color=#05cb00>•</color> PlayStation Gamepad";
						else
							mgpi.text.text = "PlayStation Gamepad";
						mgpi.textShadow.text = mgpi.text.text;
					}
					else if(mgpi.action == MassiveGuiPanelItemAction.AllowVibration)
					{
						// The vibration setting is stored per hero, keyed by the hero's position
						// in gameInfo.heroes, e.g. "Hero1_AllowVibration" for the second hero.
						var heroNum = massiveGui.hero.ui.gameInfo.heroes.IndexOf(massiveGui.hero);
						if(UnityEngine.PlayerPrefs.GetInt("Hero" + heroNum + "_AllowVibration") == 1)
							mgpi.text.text = "<color=#05cb00>✓</color> Allow Controller Vibration";
						else
							mgpi.text.text = "Allow Controller Vibration";
						mgpi.textShadow.text = mgpi.text.text;
					}
					else if(mgpi.action == MassiveGuiPanelItemAction.InvertDPadXAxis)
					{
						if(massiveGui.hero.input.invertDPadXAxis == true)
							mgpi.text.text = "<color=#05cb00>✓</color> Invert D-Pad X Axis";
						else
							mgpi.text.text = "Invert D-Pad X Axis";
						mgpi.textShadow.text = mgpi.text.text;
					}
					else if(mgpi.action == MassiveGuiPanelItemAction.InvertDPadYAxis)
					{
						if(massiveGui.hero.input.invertDPadYAxis == true)
							mgpi.text.text = "<color=#05cb00>✓</color> Invert D-Pad Y Axis";
						else
							mgpi.text.text = "Invert D-Pad Y Axis";
						mgpi.textShadow.text = mgpi.text.text;
					}
					else if(mgpi.action == MassiveGuiPanelItemAction.InvertThumbstickXAxis)
					{
						if(massiveGui.hero.input.invertThumbstickXAxis == true)
							mgpi.text.text = "<color=#05cb00>✓</color> Invert Thumbstick X Axis";
						else
							mgpi.text.text = "Invert Thumbstick X Axis";
						mgpi.textShadow.text = mgpi.text.text;
					}
					else if(mgpi.action == MassiveGuiPanelItemAction.InvertThumbstickYAxis)
					{
						if(massiveGui.hero.input.invertThumbstickYAxis == true)
							mgpi.text.text = "<color=#05cb00>✓</color> Invert Thumbstick Y Axis";
						else
							mgpi.text.text = "Invert Thumbstick Y Axis";
						mgpi.textShadow.text = mgpi.text.text;
					}
					else if(mgpi.localAchievementIndex >= 0)
					{
						// An achievement counts as done when timeAchieved is at least 1.
						var localAchievement = LocalAchievementManager.Get().achievements[mgpi.localAchievementIndex];
						if(localAchievement.timeAchieved >= 1)
							mgpi.text.text = "<color=#05cb00>✓</color> " + localAchievement.title;
						else
							mgpi.text.text = localAchievement.title;
						mgpi.textShadow.text = mgpi.text.text;
					}
					else if(mgpi.challenge.type != ChallengeType.None)
					{
						// A challenge gets the check mark only when timeAchieved is above 1.
						if(mgpi.challenge.timeAchieved > 1)
							mgpi.text.text = "<color=#05cb00>✓</color> " + mgpi.challenge.title;
						else
							mgpi.text.text = mgpi.challenge.title;
						mgpi.textShadow.text = mgpi.text.text;
					}

					// The shadow keeps the symbols but not their colour tags, so it draws in its
					// own colour behind the main text.
					mgpi.textShadow.text = mgpi.textShadow.text.Replace("<color=#05cb00>•</color>", "•");
					mgpi.textShadow.text = mgpi.textShadow.text.Replace("<color=#05cb00>✓</color>", "✓");

					// A custom textColor wraps the whole main label, markers included.
					if(!string.IsNullOrEmpty(mgpi.textColor))
						mgpi.text.text = "<color=" + mgpi.textColor + ">" + mgpi.text.text + "</color>";

					if(!string.IsNullOrEmpty(mgpi.subtextString))
					{
						// Subtext goes on a second, smaller line, yellow in the main text and
						// plain in the shadow.
						mgpi.text.text += "\n<size=12><color=#fcff00>" + mgpi.subtextString + "</color></size>";
						mgpi.textShadow.text += "\n<size=12>" + mgpi.subtextString + "</size>";
					}

					mgpi.textShadow.text = mgpi.textShadow.text.Replace("<color=#00af08>▲</color>", "▲");
					mgpi.textShadow.text = mgpi.textShadow.text.Replace("<color=#b60000>▼</color>", "▼");

					if(mgpi.correspondingGameObject)
					{	
						var alreadyEquipped = false;
						var associatedItem = (InventoryItem)mgpi.correspondingGameObject.GetComponent(typeof(InventoryItem));
						var wep = (Weapon2)mgpi.correspondingGameObject.GetComponent(typeof(Weapon2));
						var shield = (Shield)mgpi.correspondingGameObject.GetComponent(typeof(Shield));
						var hat = (Hat)mgpi.correspondingGameObject.GetComponent(typeof(Hat));
						var outfit = (Outfit)mgpi.correspondingGameObject.GetComponent(typeof(Outfit));
						var cgoAttrs = (EquipmentAttributes)mgpi.correspondingGameObject.GetComponent(typeof(EquipmentAttributes));

						// Marker codes used below: 1 up arrow, -1 down arrow, 2 dash. 0 and -10
						// add no marker.
						mgpi.betterOrWorseValue = 0;
						if(associatedItem)
						{
							if(massiveGui.hero.inventory.equippedItem == associatedItem)
								alreadyEquipped = true;
							else if(wep && wep != massiveGui.hero.inventory.equippedItem)
							{
								// For an Equip action on a weapon with the same tag as the
								// equipped item, it is compared with the equipped item. Otherwise
								// it is compared with the inventory item of that tag that has the
								// highest chosen-attribute value, and numberOfItemsEquipped counts
								// ties for that highest value.
								var attrsToCompareTo = (mgpi.action == MassiveGuiPanelItemAction.Equip && wep.gameObject.tag == massiveGui.hero.inventory.equippedItem.gameObject.tag ? (EquipmentAttributes)massiveGui.hero.inventory.equippedItem.gameObject.GetComponent(typeof(EquipmentAttributes)) : null);
								var numberOfItemsEquipped = 0;
								if(!attrsToCompareTo)
								{
									foreach(InventoryItem item in massiveGui.hero.inventory.items)
									{
										if(item.gameObject.tag == wep.gameObject.tag)
										{
											var at = (EquipmentAttributes)item.gameObject.GetComponent(typeof(EquipmentAttributes));
											if(!attrsToCompareTo)
											{
												attrsToCompareTo = at;
												numberOfItemsEquipped = 1;
											}
											else if(at.GetValueOfChosenItemComparisonEquipmentAttributeType() > attrsToCompareTo.GetValueOfChosenItemComparisonEquipmentAttributeType())
											{
												attrsToCompareTo = at;
												numberOfItemsEquipped = 1;
											}
											else if(attrsToCompareTo && at.GetValueOfChosenItemComparisonEquipmentAttributeType() == attrsToCompareTo.GetValueOfChosenItemComparisonEquipmentAttributeType())
												numberOfItemsEquipped++;
										}
									}
								}

								// With no item of the same tag to compare against, the weapon is
								// marked as better.
								if(attrsToCompareTo)
									mgpi.betterOrWorseValue = HeroEquipmentText.GetBetterOrWorseIndicatorValue(mgpi.betterOrWorseValue, attrsToCompareTo, cgoAttrs);
								else
									mgpi.betterOrWorseValue = 1;

								// Equipping a weapon whose tag differs from the equipped item's
								// suppresses the marker.
								if(mgpi.action == MassiveGuiPanelItemAction.Equip && wep.gameObject.tag != massiveGui.hero.inventory.equippedItem.gameObject.tag)
									mgpi.betterOrWorseValue = -10;

								// An equal result against several tied items becomes a dash.
								if(numberOfItemsEquipped > 1 && mgpi.betterOrWorseValue == 0)
									mgpi.betterOrWorseValue = 2;
							}
						}
						else if(shield)
						{
							if(massiveGui.hero.shield == shield)
								alreadyEquipped = true;
							else
							{
								mgpi.betterOrWorseValue = HeroEquipmentText.GetBetterOrWorseIndicatorValue(mgpi.betterOrWorseValue, (EquipmentAttributes)massiveGui.hero.shield.GetComponent(typeof(EquipmentAttributes)), cgoAttrs);
								// An equal comparison is shown as a dash rather than nothing.
								if(mgpi.betterOrWorseValue == 0)
									mgpi.betterOrWorseValue = 2;
							}
						}
						else if(hat)
						{
							if(massiveGui.hero.hat == hat)
								alreadyEquipped = true;
							else if(massiveGui.hero.hat)
							{
								mgpi.betterOrWorseValue = HeroEquipmentText.GetBetterOrWorseIndicatorValue(mgpi.betterOrWorseValue, (EquipmentAttributes)massiveGui.hero.hat.GetComponent(typeof(EquipmentAttributes)), cgoAttrs);
								if(mgpi.betterOrWorseValue == 0)
									mgpi.betterOrWorseValue = 2;
							}
							else if(!massiveGui.hero.hat)
								mgpi.betterOrWorseValue = 1;
						}
						else if(outfit)
						{
							if(massiveGui.hero.outfit == outfit)
								alreadyEquipped = true;
							else
							{
								mgpi.betterOrWorseValue = HeroEquipmentText.GetBetterOrWorseIndicatorValue(mgpi.betterOrWorseValue, (EquipmentAttributes)massiveGui.hero.outfit.GetComponent(typeof(EquipmentAttributes)), cgoAttrs);
								if(mgpi.betterOrWorseValue == 0)
									mgpi.betterOrWorseValue = 2;
							}
						}

						// Each action filters the markers. Sell never shows an up arrow. Purchase
						// keeps only the up arrow, e.g. an equal shield goes 0 to 2 to -10 and
						// shows nothing. Every other action hides the dash.
						if(mgpi.action == MassiveGuiPanelItemAction.Sell)
						{
							if(mgpi.betterOrWorseValue == 1)
								mgpi.betterOrWorseValue = -10;
						}
						else if(mgpi.action == MassiveGuiPanelItemAction.Purchase)
						{
							if(mgpi.betterOrWorseValue == -1 || mgpi.betterOrWorseValue == 0 || mgpi.betterOrWorseValue == 2)
								mgpi.betterOrWorseValue = -10;
						}
						else
						{
							if(mgpi.betterOrWorseValue == 2)
								mgpi.betterOrWorseValue = -10;
						}

						if(mgpi.betterOrWorseValue == 1)
						{
							mgpi.text.text += " <size=11><color=#00af08>▲</color></size>";
							mgpi.textShadow.text += " <size=11>▲</size>";
						}
						else if(mgpi.betterOrWorseValue == -1)
						{
							mgpi.text.text += " <size=11><color=#b60000>▼</color></size>";
							mgpi.textShadow.text += " <size=11>▼</size>";
						}
						else if(mgpi.betterOrWorseValue == 2)
						{
							mgpi.text.text += " <size=13><color=#e18400>–</color></size>";
							mgpi.textShadow.text += " <size=13>–</size>";
						}
						
						if(alreadyEquipped)
						{
							// With stars the tag follows on the same line; without stars it starts
							// a new line.
							if(mgpi.stars > 0)
							{
								mgpi.text.text += " ";
								mgpi.textShadow.text += " ";
							}
							else
							{
								mgpi.text.text += "\n";
								mgpi.textShadow.text += "\n";
							}
							mgpi.text.text += "<size=12><color=" + massiveGui.equippedColor + ">[Equipped]</color></size>";
							mgpi.textShadow.text += "<size=12>[Equipped]</size>";
						}
					}

					// Only items on the selected item's page are active; all others are hidden.
					mgpi.gameObject.SetActive(true);
				}
				else
				{
					mgpi.gameObject.SetActive(false);
				}
			}

			// Page count comes from the last item, because the first pass gives non-decreasing
			// page numbers in list order. For example, 10 items at 7 per page gives 2 pages.
			var numPages = massiveGui.currentCategory.items[massiveGui.currentCategory.items.Count - 1].page + 1;
			pageIndicator.text = string.Empty;

			if(numPages > 1)
			{
				// The current page shows a plain bullet and the other pages a grey one.
				for(var p=0; p<numPages; p++)
				{
					if(p == selectedPage)
						pageIndicator.text += "• ";
					else
						pageIndicator.text += "<color=#545454>•</color> ";
				}
			}
		}
		else
			pageIndicator.text = string.Empty;
	}

	/// <summary>
	/// Builds one item from itemPrefab, fills it in from the given object and appends it to
	/// category.items; UpdateItemPositions lays it out later.
	/// </summary>
	public override MassiveGuiPanelItem CreateItem(string itemName, string itemNameColor, string detailText, UnityEngine.GameObject correspondingObject, MassiveGuiCategory category, Hero cgoBelongsToHero)
	{
		MassiveGuiPanelItem mgpi = (MassiveGuiPanelItem)UnityEngine.Object.Instantiate(itemPrefab).GetComponent(typeof(MassiveGuiPanelItem));
		
		// Parented under the category, with local y reset to 0; screen placement comes from
		// pixelInset and pixelOffset in UpdateItemPositions.
		mgpi.transform.parent = category.transform;
		
		var localPos = mgpi.transform.localPosition;
		localPos.y = 0;
		mgpi.transform.localPosition = localPos;
		
		mgpi.stars = 0;
		// -1 marks the item as not an achievement, which is what the localAchievementIndex >= 0
		// check in UpdateItemPositions relies on.
		mgpi.localAchievementIndex = -1;
		
		
		var rarityToCheck = 1;

		EquipmentAttributes cgoAttrs = null;
		if(correspondingObject)
		{
			cgoAttrs = (EquipmentAttributes)correspondingObject.GetComponent(typeof(EquipmentAttributes));
			if(cgoAttrs)
			{
				rarityToCheck = cgoAttrs.rarity;
				// Stars take the object's rarity and stay 0 without EquipmentAttributes. Stars
				// also decide whether [Equipped] goes on the same line.
				mgpi.stars = cgoAttrs.rarity;
			}
		}

		var rarityColor = rarityToCheck-1;
		if(rarityColor > massiveGui.panelItemBackgroundRarityColors.Count-1)
			rarityColor = massiveGui.panelItemBackgroundRarityColors.Count-1;
		rarityColor = 0;
		// The background takes entry 0 of panelItemBackgroundRarityColors, so that list must not
		// be empty.
		mgpi.background.color = massiveGui.panelItemBackgroundRarityColors[rarityColor];

		mgpi.correspondingGameObject = correspondingObject;

		mgpi.SetText(itemName, itemNameColor);
		mgpi.detailText = detailText;
		
		
		category.items.Add(mgpi);
		
		// The first item added becomes the selection, so UpdateItemPositions has a selected page
		// to show.
		if(category.items.Count == 1)
			category.SetSelectedItem(mgpi);

		if(correspondingObject)
		{
			var vars = (MassiveGuiPanelItemVars)correspondingObject.GetComponent(typeof(MassiveGuiPanelItemVars));
			if(vars)
			{
				// The icon is turned on only when a texture is supplied, and its active state
				// later decides the extra text offset in UpdateItemPositions.
				if(vars.iconTexture)
				{
					mgpi.icon.texture = vars.iconTexture;
					mgpi.icon.gameObject.SetActive(true);
				}
			}
		}

		return mgpi;
	}
}
