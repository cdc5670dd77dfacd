// The menu (MassiveGui) as the UI prefab holds it: its frame, title, breadcrumb and actions hint, the left
// item list (category and item prefabs, the selector), the right detail panel (its canvas text, an object
// of its own), the alert; off until opened. No Steam here (no steamManager). Also the challenges Samuel
// offers and the Tips & Tricks reader.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static partial class Scenes
{
	static void BuildMenu(MyUI ui)
	{
		MassiveGui gui = (MassiveGui)Part(ui, "massiveGui");
		Parts(gui, "breadcrumbTrail", "leftPanel", "rightPanel", "alert");
		gui.categoryPrefab = Prefab("Category", typeof(MassiveGuiCategory));
		gui.panelItemBackgroundRarityColors = new List<Color> { Color.white };
		gui.equippedColor = "#05cb00";
		gui.flavourStringColor = "#a0a0a0";
		MassiveGuiPanelLeft left = gui.leftPanel;
		left.itemPrefab = Prefab("PanelItem", typeof(MassiveGuiPanelItem));
		Part(left, "selector").gameObject.AddComponent(typeof(GUITexture));
		// the GUI texts and textures each get their own object (not the scene's shared ones)
		MassiveGuiPanelItem item = Get<MassiveGuiPanelItem>(left.itemPrefab);
		foreach (Component c in new Component[] { gui, gui.breadcrumbTrail, left, gui.rightPanel, gui.alert, item })
			EngineHost.Fill(c);
		item.background.pixelInset = new Rect(0, 0, 0, 30);
		item.icon.gameObject.SetActive(false);
		item.iconShadow.gameObject.SetActive(false);
		RectTransform details = gui.rightPanel.canvasTextRectTransform;
		details.gameObject.name = "menuDetails";
		details.parent = null;
		details.gameObject.AddComponent(typeof(UnityEngine.UI.Text));
		details.gameObject.AddComponent(typeof(MassiveGuiRightPanelCanvasText));
		details.gameObject.SetActive(false);
		gui.alert.gameObject.SetActive(false);
		gui.gameObject.SetActive(false);
		EngineHost.LeaveUnset(ui, "steamManager");

		GameObject news = new GameObject("NewsParser", typeof(NewsParser));	// found by its tag: the menu's own field stays unset
		news.tag = "NewsParser";
		Get<NewsParser>(news).newsUrl = "file://" + Path.Combine(AppContext.BaseDirectory, "web", "news.txt");
		BuildChallenges((ChallengeManager)shared[typeof(ChallengeManager)]);
	}

	static void BuildChallenges(ChallengeManager cm)
	{
		string[] challenges = {
			"ShieldChallenge|#a18000|Your shield is your only friend: no other gear drops.",
			"OneHundredHealthChallenge|#cb0000|Your max health is 100 and nothing heals you.",
			"StunnableChallenge|#e18400|Every hit stuns you.",
			"EliteChallenge|#b400ff|Every enemy is an elite.",
			"DoubleSpeedChallenge|#00deff|The whole dungeon runs twice as fast.",
			"IceWandChallenge|#7fd8ff|Reach room 30 with the Ice Wand only.",
			"AxeChallenge|#ffffff|Reach room 30 with the Axe only.",
			"SpikedClubChallenge|#ffffff|Reach room 30 with the Spiked Club only.",
			"FlamethrowerChallenge|#e18400|Reach room 30 with the Flamethrower only.",
			"RocketLauncherChallenge|#cb0000|Reach room 30 with the Rocket Launcher only.",
			"EmeraldDaggerChallenge|#05cb00|Reach room 30 with the Emerald Dagger only.",
			"KatanaChallenge|#ffffff|Reach room 30 with the Katana only.",
			"GrenadeChallenge|#05cb00|Reach room 30 with Grenades only.",
			"OgreChallenge|#a18000|Every room is full of Ogres.",
			"FireMageChallenge|#e18400|Every room is full of Fire Mages.",
			"ZaerieChallenge|#ff7fd8|Every room is full of Zaeries.",
			"FlailKnightChallenge|#a0a0a0|Every room is full of Flail Knights.",
			"LeaperChallenge|#05cb00|Every room is full of Leapers.",
			"ArcherChallenge|#a18000|Every room is full of Archers.",
			"AcidTrapChallenge|#05cb00|Acid traps line every room.",
			"SpikeChallenge|#a0a0a0|Spikes line every room." };
		foreach (string line in challenges)
		{
			string[] f = line.Split('|');
			Challenge ch = new Challenge();
			ch.type = (ChallengeType)Enum.Parse(typeof(ChallengeType), f[0]);
			ch.title = System.Text.RegularExpressions.Regex.Replace(f[0].Replace("OneHundred", "100 ").Replace("Challenge", ""), "(?<=[a-z])(?=[A-Z])", " ").Trim() + " Challenge";
			ch.titleHexColor = f[1];
			ch.description = f[2];
			cm.challenges.Add(ch);
		}
	}
}
