/*
 * Fills the menu's right-hand detail panel for the item selected in massiveGui's current category.
 * UpdateDetails chooses the text by comparing the selected item against specific panel items held
 * by massiveGui. Setting toggles read PlayerPrefs, volume and decal rows draw a ten-square bar,
 * and the stats and traits pages build a two-column table with labels in text and values in text2.
 * When the item carries achievement or challenge data, that text replaces the earlier text, and an
 * icon from the item's linked object pushes the text right. Single-column text is then copied into
 * a uGUI Text under canvasTextRectTransform and the legacy GUIText is disabled, while two-column
 * pages keep the GUIText pair and hide the canvas text.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class MassiveGuiPanelRight : MassiveGuiPanel
{
	/// <summary>
	/// Label column, or the whole description when text2 is hidden; its pixelOffset is reset to the
	/// background's top-left corner on every update.
	/// </summary>
	public GUIText text;
	/// <summary>
	/// Value column used only by the stats and traits pages, placed a fixed distance to the right
	/// of text.
	/// </summary>
	public GUIText text2;
	/// <summary>
	/// Icon drawn left of the text when the item's linked object has MassiveGuiPanelItemVars with
	/// an iconTexture; hidden at the start of every update.
	/// </summary>
	public GUITexture picture;
	
	/// <summary>
	/// Replaced on each UpdateDetails call and read by the stats and traits pages.
	/// </summary>
	public Hero hero;
	
	/// <summary>
	/// uGUI Text that shows the description on single-column pages, receiving a copy of text's
	/// string and line spacing.
	/// </summary>
	public RectTransform canvasTextRectTransform;
	
	/// <summary>
	/// Shows a local achievement's sprite; active only while an achievement item is selected.
	/// </summary>
	public Image canvasImage;
	
	public MassiveGuiPanelRight ()
	{
	}
	
	/// <summary>
	/// The checks let this run when the reference is unassigned or its object has been destroyed,
	/// since Unity objects test false in both cases.
	/// </summary>
	public override void OnDisable ()
	{
		if (canvasTextRectTransform && canvasTextRectTransform.gameObject) {
			canvasTextRectTransform.gameObject.SetActive(false);
		}
	}
	
	public override void OnEnable ()
	{
		// Shows the canvas text again; UpdateDetails hides it once more for two-column pages.
		canvasTextRectTransform.gameObject.SetActive(true);
	}
	
	public override void UpdateDetails (Hero newHero)
	{
		hero = newHero;
		Vector2 textPixelOffset = text.pixelOffset;
		// Anchors text 20 px in from the left and 20 px below the top of the background inset; an
		// inset at (100, 50) that is 300 high gives an offset of (120, 330).
		textPixelOffset.x = background.pixelInset.x + 20;
		textPixelOffset.y = background.pixelInset.y + background.pixelInset.height - 20;
		text.pixelOffset = textPixelOffset;
		// Hidden up front and shown again further down only when an icon texture is found.
		picture.gameObject.SetActive(false);
		// Unity's object test treats a missing or destroyed item as false, which leads to the
		// empty-category message.
		if (massiveGui.currentCategory.selectedItem) {
			text.text = massiveGui.currentCategory.selectedItem.detailText;
			// Default spacing; the branches below may change it, and the offsets near the end
			// react to 1.25, 1.4 and 1.6.
			text.lineSpacing = 1;
			text2.gameObject.SetActive(false);
			
			int i = 0;
			
			MassiveGuiPanelItem item = massiveGui.currentCategory.selectedItem;
			
			// Items are matched by reference. An item that matches none of them keeps its
			// detailText, and its own line spacing is applied when above 0.5.
			if (item == massiveGui.upDownNavigatesWeaponWheelPanelItem) {
				text.text = "When pressing Up or Down to quickly switch items, use the ";
				
				// GetInt returns 0 for a missing key, so an unset preference shows the default
				// inventory order.
				if (PlayerPrefs.GetInt("UpDownNavigatesWeaponWheel") == 1) {
					text.text += "<color=#00deff>Weapon Wheel's item order</color>.";
				}
				else {
					text.text += "<color=#00deff>default inventory's item order</color>.";
				}
			}
			else if (item == massiveGui.autoSelectControllerInputPanelItem) {
				text.text = "During a singleplayer game, automatically select which input device type to use: ";
				
				// An unset key reads as 0 and shows Off.
				if (PlayerPrefs.GetInt("AutomaticallySelectControllerIfDetected") == 1) {
					text.text += "<color=#05cb00>On</color>";
				}
				else {
					text.text += "<color=#cb0000>Off</color>";
				}
			}
			else if (item == massiveGui.aboutPanelItem) {
				text.lineSpacing = 1.6f;
			}
			else if (item == massiveGui.decalLimitPanelItem) {
				// Each notch is worth 50; with 4 notches the bar shows four filled squares and six
				// black ones, and the limit reads 200.
				int decalLimitNotches = PlayerPrefs.GetInt("DecalLimitNotches");
				
				text.text += "\n\n - [ ";
				
				for (i = 0; i < 10; i++) {
					if (i < decalLimitNotches) {
						text.text += "■";
					}
					else {
						text.text += "<color=#000000>■</color>";
					}
				}
				
				text.text += " ] +";
				
				text.text += "\n\u00A0\n" + "Max visible Decals & Body Parts: " + "<color=#00deff>" + (decalLimitNotches * 50) + "</color>" + "\n\u00A0\n" + "Decals & Body Parts consist of blood splats, scorch marks, and the remains of your enemies." + "\n\u00A0\n" + "If your framerate is stuttering, try lowering the limit.";
			}
			else if (item == massiveGui.musicPanelItem) {				
				text.text += "\n\n - [ ";
				
				for (i = 0; i < 10; i++) {
					// musicLevel is read as a count out of ten, so values above 10 still fill only
					// ten squares.
					if (i < massiveGui.hero.ui.vm.musicLevel) {
						text.text += "■";
					}
					else {
						text.text += "<color=#000000>■</color>";
					}
				}
				
				text.text += " ] +";				
			}
			else if (item == massiveGui.soundEffectsPanelItem) {				
				text.text += "\n\n - [ ";
				
				for (i = 0; i < 10; i++) {
					if (i < massiveGui.hero.ui.vm.sfxLevel) {
						text.text += "■";
					}
					else {
						text.text += "<color=#000000>■</color>";
					}
				}
				
				text.text += " ] +";				
			}
			else if (item == massiveGui.statsPanelItem) {
				// Titles and values are collected in matching order and then written line by line
				// into text and text2, so both lists must grow together for the rows to line up.
				List<string> stats_statTitles = new List<string>();
				List<string> stats_statValues = new List<string>();
				
				text.text += "\n";
				text2.text = "\n";
				
				stats_statTitles.Add("Attacks blocked");
				stats_statValues.Add(NumberHelper.NumberFormat(hero.stats.shieldBlocks));
				
				stats_statTitles.Add("Attacks performed");
				stats_statValues.Add(NumberHelper.NumberFormat(hero.stats.attacksPerformed));
				
				stats_statTitles.Add("Chests opened");
				stats_statValues.Add(NumberHelper.NumberFormat(hero.stats.treasureChestsOpened));

				stats_statTitles.Add("Coins earned");
				stats_statValues.Add(NumberHelper.NumberFormat(hero.stats.coinsEarned));
				
				stats_statTitles.Add("Coins spent");
				stats_statValues.Add(NumberHelper.NumberFormat(hero.stats.coinsSpent));
				
				stats_statTitles.Add("Damage dealt");
				stats_statValues.Add(NumberHelper.NumberFormat(hero.stats.damageDealt));

				stats_statTitles.Add("Damage received");
				stats_statValues.Add(NumberHelper.NumberFormat(hero.stats.damageTaken));
				
				stats_statTitles.Add("Enemies slain");
				stats_statValues.Add(NumberHelper.NumberFormat(hero.stats.enemiesSlain));
				
				stats_statTitles.Add("Jumps performed");
				stats_statValues.Add(NumberHelper.NumberFormat(hero.stats.jumps));
				
				stats_statTitles.Add("Health recovered");
				stats_statValues.Add(NumberHelper.NumberFormat(hero.stats.healthRecovered));
				
				stats_statTitles.Add("Items from chests");
				stats_statValues.Add(NumberHelper.NumberFormat(hero.stats.itemsGainedFromChests));
				
				stats_statTitles.Add("Items purchased");
				stats_statValues.Add(NumberHelper.NumberFormat(hero.stats.itemsPurchased));
				
				stats_statTitles.Add("Items sold");
				stats_statValues.Add(NumberHelper.NumberFormat(hero.stats.itemsSold));
				
				stats_statTitles.Add("Souls acquired");
				stats_statValues.Add(NumberHelper.NumberFormat(hero.stats.soulsEarned));
								
				// An empty title becomes a blank line instead of an indented "label:" row.
				foreach (string line in stats_statTitles) {
					if (line != "") {
						text.text += "\n    " + line + ":";
					}
					else {
						text.text += "\n";
					}
				}
				
				foreach (string line in stats_statValues) {
					text2.text += "\n" + line;
				}
				
				text.lineSpacing = 1.25f;
				text2.lineSpacing = 1.25f;
				
				// Values start at the labels' offset and move 190 px right; the traits page uses
				// 165.
				text2.pixelOffset = text.pixelOffset;
				text2.pixelOffset = new Vector2(text2.pixelOffset.x + 190, text2.pixelOffset.y);
				
				text2.gameObject.SetActive(true);
			}
			else if (item == massiveGui.traitsPanelItem) {
				List<string> stats_statTitles = new List<string>();
				List<string> stats_statValues = new List<string>();
				
				text.text += "\n";
				text2.text = "\n\n";
				
				stats_statTitles.Add("Max health");
				stats_statValues.Add(String.Empty + hero.maxHealth);
				
				stats_statTitles.Add("Base damage");
				stats_statValues.Add("+" + (hero.baseDamage + hero.passives.gear_baseDamage));
				
				stats_statTitles.Add("Coin find");
				stats_statValues.Add("+" + (hero.passives.extraCoins + hero.passives.gear_extraCoins));

				stats_statTitles.Add("Crit chance");
				stats_statValues.Add("+" + (hero.passives.critChance + hero.passives.gear_critChance) + "%");
				
				stats_statTitles.Add("Health find");
				stats_statValues.Add("+" + (hero.passives.extraHealthDropChance + hero.passives.gear_extraHealthDropChance) + "%");
				
				stats_statTitles.Add("Health regen");
				stats_statValues.Add("+" + (hero.passives.healthRegen + hero.passives.gear_healthRegen));
				
				stats_statTitles.Add("Stun durations");
				stats_statValues.Add("-" + (hero.passives.reducedStunDuration + hero.passives.gear_reducedStunDuration) + "%");
				
				stats_statTitles.Add("Health on kill");
				stats_statValues.Add("+" + (hero.passives.healthOnKill + hero.passives.gear_healthOnKill));
				
				// The empty pair adds a blank row in both columns between the bonuses and the
				// resistances.
				stats_statTitles.Add(String.Empty);
				stats_statValues.Add(String.Empty);
				
				stats_statTitles.Add("Physical resist");
				// Each resistance adds the hero's own value, resistAll, and the gear versions of
				// both.
				stats_statValues.Add(String.Empty + (hero.passives.physicalResistance + hero.passives.resistAll + hero.passives.gear_physicalResistance + hero.passives.gear_resistAll));
				
				stats_statTitles.Add("Acid resist");
				stats_statValues.Add(String.Empty + (hero.passives.acidResistance + hero.passives.resistAll + hero.passives.gear_acidResistance + hero.passives.gear_resistAll));
				
				stats_statTitles.Add("Fire resist");
				stats_statValues.Add(String.Empty + (hero.passives.fireResistance + hero.passives.resistAll + hero.passives.gear_fireResistance + hero.passives.gear_resistAll));

				stats_statTitles.Add("Lightning resist");
				stats_statValues.Add(String.Empty + (hero.passives.lightningResistance + hero.passives.resistAll + hero.passives.gear_lightningResistance + hero.passives.gear_resistAll));
								
				foreach (string line in stats_statTitles) {
					if (line != "") {
						text.text += "\n    " + line + ":";
					}
					else {
						text.text += "\n";
					}
				}
				
				foreach (string line in stats_statValues) {
					text2.text += "\n" + line;
				}
				
				text.lineSpacing = 1.25f;
				text2.lineSpacing = 1.25f;
				
				text2.pixelOffset = text.pixelOffset;
				text2.pixelOffset = new Vector2(text2.pixelOffset.x + 165, text2.pixelOffset.y);
				
				text2.gameObject.SetActive(true);
			}
			else if (massiveGui.currentCategory.selectedItem.descriptionLineSpacing > 0.5f) {
				text.lineSpacing = massiveGui.currentCategory.selectedItem.descriptionLineSpacing;
				text2.lineSpacing = massiveGui.currentCategory.selectedItem.descriptionLineSpacing;
			}
			
			LocalAchievement localAchievement = null;
			
			// A negative index means the item is not an achievement. Otherwise the achievement's
			// title, earned state and description replace the text, and its sprite is shown.
			if (massiveGui.currentCategory.selectedItem.localAchievementIndex >= 0) {
				localAchievement = LocalAchievementManager.Get().achievements[massiveGui.currentCategory.selectedItem.localAchievementIndex];
				
				var localAchievementDatetTime = LocalAchievementManager.GetDateTimeFromUnixTimestamp(localAchievement.timeAchieved);
				
				// A timeAchieved below 1 counts as not earned; otherwise the Unix timestamp is
				// shown as day, full month name and year, upper-cased.
				text.text = String.Format("<size=20>{0}</size>\n\n<size=12>{1}</size>\n\n<size=16><color=#e3e3e3>{2}</color></size>", localAchievement.title, localAchievement.timeAchieved < 1 ? "<color=#a47400>NOT YET EARNED</color>" : "<color=#0094b4>EARNED ON " + localAchievementDatetTime.ToString("dd MMMM yyyy").ToUpper() + "</color>", localAchievement.description);
				
				canvasImage.sprite = localAchievement.sprite;
				
				if (!canvasImage.gameObject.activeSelf) {
					canvasImage.gameObject.SetActive(true);
				}
			}
			else {
				if (canvasImage.gameObject.activeSelf) {
					canvasImage.gameObject.SetActive(false);
				}
			}
			
			Challenge challenge = massiveGui.currentCategory.selectedItem.challenge;
			
			// Runs after the achievement block, so a challenge's text replaces any text set
			// earlier.
			if (challenge.type != ChallengeType.None) {
				var challengeAchievementDatetTime = LocalAchievementManager.GetDateTimeFromUnixTimestamp(challenge.timeAchieved);
				
				text.text = String.Format("{0}\n\n{1}\n\n{2}\n\n{3}\n\n{4}", "<size=28><color=" + challenge.titleHexColor + ">" + challenge.title + "</color></size>", "<size=14>HIGHEST ROOM REACHED: <color=" + challenge.titleHexColor + ">" + challenge.highestRoomReached + "</color></size>", "<size=12>" + (challenge.timeAchieved < 1 ? "<color=#a47400>NOT YET COMPLETED</color>" : "<color=#0094b4>COMPLETED ON " + challengeAchievementDatetTime.ToString("dd MMMM yyyy").ToUpper() + "</color>") + "</size>", (challenge.description), "<size=14><color=#7c7570>" + "NOTE: Starting this challenge will begin a new game." + "</color></size>");
			}
			
			GameObject obj = massiveGui.currentCategory.selectedItem.correspondingGameObject;
			
			MassiveGuiPanelItemVars vars = null;
			EquipmentAttributes equipmentAttributes = null;
			
			// vars stays null without a linked object, which skips the icon step.
			if (obj) {
				equipmentAttributes = (EquipmentAttributes)obj.GetComponent(typeof(EquipmentAttributes));
				vars = (MassiveGuiPanelItemVars)obj.GetComponent(typeof(MassiveGuiPanelItemVars));
			}
			
			if (vars && vars.iconTexture) {
				picture.texture = vars.iconTexture;
				picture.gameObject.SetActive(true);
				
				if (picture.texture) {
					Rect pictureInset = picture.pixelInset;
					// The icon sits 8 px right of the background's left edge (20 - 12), with its
					// top edge at the text's y offset.
					pictureInset.x = massiveGui.rightPanel.background.pixelInset.x + 20 - 12;
					picture.pixelInset = pictureInset;
					pictureInset.y = text.pixelOffset.y - picture.pixelInset.height;
					picture.pixelInset = pictureInset;
					
					// Text moves right by the icon width minus 10 and down by 5; a 64 px icon
					// shifts it 54 px right.
					text.pixelOffset = new Vector2(text.pixelOffset.x + (picture.pixelInset.width + 2 - 12), text.pixelOffset.y);
					text.pixelOffset = new Vector2(text.pixelOffset.x, text.pixelOffset.y - 5);
				}
			}
			
			// Raises both columns by an amount tied to the line spacing in use: 5 px at 1.25, 7 at
			// 1.4, 12 at 1.6, and nothing for other values.
			if (text.lineSpacing == 1.25f) {
				text.pixelOffset = new Vector2(text.pixelOffset.x, text.pixelOffset.y + 5);
				text2.pixelOffset = new Vector2(text2.pixelOffset.x, text2.pixelOffset.y + 5);
			}
			else if (text.lineSpacing == 1.4f) {
				text.pixelOffset = new Vector2(text.pixelOffset.x, text.pixelOffset.y + 7);
				text2.pixelOffset = new Vector2(text2.pixelOffset.x, text2.pixelOffset.y + 7);
			}
			else if (text.lineSpacing == 1.6f) {
				text.pixelOffset = new Vector2(text.pixelOffset.x, text.pixelOffset.y + 12);
				text2.pixelOffset = new Vector2(text2.pixelOffset.x, text2.pixelOffset.y + 12);
			}
			
			// A previous update may have disabled text when it handed the content to the canvas
			// text.
			if (!text.enabled) {
				text.enabled = true;
			}
			
			// text2 is active only on the stats and traits pages, which stay on the GUIText pair.
			if (text2.gameObject.activeSelf) {
				if (canvasTextRectTransform.gameObject.activeSelf) {
					canvasTextRectTransform.gameObject.SetActive(false);
				}
			}
			else {
				// Screen rects of the legacy elements position the uGUI text: its left edge
				// follows text, and its bottom sits 18 px above the background's bottom.
				Rect backgroundRect = background.GetScreenRect();
				Rect textRect = text.GetScreenRect();
				
				canvasTextRectTransform.anchoredPosition = new Vector2(textRect.min.x, canvasTextRectTransform.anchoredPosition.y);
				canvasTextRectTransform.anchoredPosition = new Vector2(canvasTextRectTransform.anchoredPosition.x, backgroundRect.min.y + 18);
				
				// Width is the background width minus the text's indent and an 18 px right margin;
				// height loses 18 px at top and bottom. A background 400 wide at x 100 with text
				// at x 120 gives 400 - 20 - 18 = 362.
				int difference = (int)(textRect.min.x - backgroundRect.min.x);
				canvasTextRectTransform.sizeDelta = new Vector2(backgroundRect.width - difference - 18, canvasTextRectTransform.sizeDelta.y);
				canvasTextRectTransform.sizeDelta = new Vector2(canvasTextRectTransform.sizeDelta.x, backgroundRect.height - 18 - 18);
				
				(canvasTextRectTransform.GetComponent(typeof(Text)) as Text).text = text.text;
				(canvasTextRectTransform.GetComponent(typeof(Text)) as Text).lineSpacing = text.lineSpacing;
				
				// Achievement pages move the canvas text 107 px right and narrow it by 100 px.
				if (localAchievement != null) {
					canvasTextRectTransform.anchoredPosition = new Vector2(canvasTextRectTransform.anchoredPosition.x + 107, canvasTextRectTransform.anchoredPosition.y);
					canvasTextRectTransform.sizeDelta = new Vector2(canvasTextRectTransform.sizeDelta.x - 100, canvasTextRectTransform.sizeDelta.y);
				}
				
				// Disabled so that only the canvas text draws the description.
				text.enabled = false;
				
				if (!canvasTextRectTransform.gameObject.activeSelf) {
					// On first activation the y set above is replaced with -9000 before the object
					// is switched on.
					canvasTextRectTransform.anchoredPosition = new Vector2(canvasTextRectTransform.anchoredPosition.x, -9000);
					
					canvasTextRectTransform.gameObject.SetActive(true);
				}
			}
		}
		else {
			// Only the picture was hidden above; text2, the canvas text and the image keep their
			// previous state.
			text.text = "This category is empty.";
		}
	}
}
