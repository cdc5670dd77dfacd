// The home town's people and their talks, as the prefabs hold them: the conversations' endings (the
// merchant's shop, the punishments, the challenges, Old Man Mazaar's next talk), Lady T's souls for the
// banner, Versionia (shown where an object is tagged SHOW_VERSIONIA), and in the home room itself
// Samuel the Challenge Keeper, the Audiophile, the Scorekeeper, Lil Wizard and his two pad stations,
// "ABXY" and "Shapes", whose button sprites pop out of the pad when the hero stands at it.
using System;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// These are the ControllerSetup fields that Station fills by reflection. Each call's button
	/// names pair with them by index, so every call must pass sixteen names in this order.
	/// </summary>
	static readonly string[] padFields = { "up", "down", "left", "right", "select", "start", "triangle", "circle", "cross", "square", "l1", "l2", "l3", "r1", "r2", "r3" };

	static void BuildTalk(PrefabMaster p, LevelCreator lc)
	{
		// The home-town manager is reached through the MyUI on the root object named UI.
		HomeTownManager town = Get<MyUI>(GameObject.Find("/UI")).homeTownManager;
		town.showLadyT = town.showMrBigguns = true;
		// The exclamation prefab is built only when none exists yet.
		if (p.exclamationMark == null)
			p.exclamationMark = Prefab("ExclamationMark", typeof(ExclamationMark), typeof(SpriteRenderer));
		EngineHost.LeaveUnset(Get<ExclamationMark>(p.exclamationMark), "talkingPoint");
		((OldMan1PrepareConvo)Ending(lc.oldMan1Prefab, typeof(OldMan1PrepareConvo))).oldMan = Get<OldMan1>(lc.oldMan1Prefab);
		((ShowPunishments)Ending(p.punisher, typeof(ShowPunishments))).punisher = Get<Punisher>(p.punisher);
		((ShowMerchantInventory)Ending(p.wanderingMerchant, typeof(ShowMerchantInventory))).merchant = Get<Merchant>(p.wanderingMerchant);
		Conversation merchant = Conv(p.wanderingMerchant);
		// The merchant's one line is spoken at the first TalkingPoint under him, inactive ones
		// included.
		merchant.sentences.Add(new ConversationSentence { vocalPlays = 4, words = "Care to trade, hero?", talkingPoint = (TalkingPoint)p.wanderingMerchant.GetComponentsInChildren(typeof(TalkingPoint), true)[0] });
		((AwardSouls)p.questGiver.AddComponent(typeof(AwardSouls))).soulsToAward = 5;
		p.versionia = Npc("Versionia", "Versionia", typeof(Versionia), typeof(NPC), typeof(ObjectAlwaysFacesHero));
		Root("ShowVersionia").tag = "SHOW_VERSIONIA";
		GameObject home = lc.roomToCreate.gameObject;
		// InRoom parents each NPC to the home room, so the positions given here are room-local.
		GameObject keeper = InRoom(home, Npc("ChallengeKeeper", "Samuel", typeof(ChallengeKeeper), typeof(ObjectAlwaysFacesHero)), new Vector3(9, 3, 0));
		((ShowChallenges)Ending(keeper, typeof(ShowChallenges))).challengeKeeper = Get<ChallengeKeeper>(keeper);
		InRoom(home, Npc("Audiophile", "Audiophile", typeof(Audiophile), typeof(ObjectAlwaysFacesHero)), new Vector3(12, 3, 0));
		GameObject scorekeeper = InRoom(home, Npc("Scorekeeper", "Scorekeeper", typeof(Scorekeeper), typeof(NPC), typeof(ObjectAlwaysFacesHero)), new Vector3(-3, 9, 0));
		// Three lines in turn, each with five vocal plays, all spoken at the scorekeeper's first
		// TalkingPoint.
		foreach (string words in new[] { "Good day, sir.", "I keep the scores of every hero who enters this dungeon.", "Come back after a run, and I'll tell you how far you got." })
			Conv(scorekeeper).sentences.Add(new ConversationSentence { vocalPlays = 5, words = words, talkingPoint = (TalkingPoint)scorekeeper.GetComponentsInChildren(typeof(TalkingPoint), true)[0] });
		GameObject wizard = InRoom(home, Npc("Wizard", "Lil Wizard", typeof(LilWizard), typeof(ObjectAlwaysFacesHero)), new Vector3(-6, 3, 0));
		Conv(wizard).gameObject.AddComponent(typeof(SaveControllerButtons));
		// Both stations share the wizard; the PS3 station stands three units above the Xbox one.
		Station(home, "XboxButtonsController", new Vector3(-9, 3, 0), Get<LilWizard>(wizard),
			"Up", "Down", "Left", "Right", "Back", "Start", "Y", "B", "A", "X", "LB", "LT", "LS", "RB", "RT", "RS");
		Station(home, "PS3ButtonsController", new Vector3(-9, 6, 0), Get<LilWizard>(wizard),
			"Up", "Down", "Left", "Right", "Select", "Start", "Triangle", "Circle", "Cross", "Square", "L1", "L2", "L3", "R1", "R2", "R3");
	}

	// The ending the NPC's conversation runs, on the conversation.
	static ConversationEnding Ending(GameObject npc, Type type)
	{
		// The type must derive from ConversationEnding, or the cast throws.
		return (ConversationEnding)Conv(npc).gameObject.AddComponent(type);
	}

	static Conversation Conv(GameObject npc)
	{
		// Returns the first Conversation in the NPC or its children, inactive ones included; an
		// NPC with none throws.
		return (Conversation)npc.GetComponentsInChildren(typeof(Conversation), true)[0];
	}

	static GameObject InRoom(GameObject room, GameObject npc, Vector3 at)
	{
		npc.transform.parent = room.transform;
		npc.transform.localPosition = at;
		// Expects a CircleCollider2D on the conversation's object and sets its radius to 2.
		Get<CircleCollider2D>(Conv(npc).gameObject).radius = 2;
		return npc;
	}

	static void Station(GameObject room, string name, Vector3 at, LilWizard wizard, params string[] buttonNames)
	{
		GameObject go = Child(room, name, typeof(ControllerSetup), typeof(BoxCollider2D));
		go.tag = "ButtonsController";
		go.layer = 23;
		go.transform.localPosition = at;
		Box(go, new Vector2(3, 3));
		ControllerSetup cs = Get<ControllerSetup>(go);
		cs.lilWizard = wizard;
		cs.roomCenterPoint = go;
		// Only names starting with "Xbox" make an Xbox station: "XboxButtonsController" is one,
		// "PS3ButtonsController" is not.
		cs.isXboxGamepad = name.StartsWith("Xbox");
		ControllerButtons layout = Get<ControllerButtons>(Child(go, "Buttons", typeof(ControllerButtons), typeof(AudioSource)));
		layout.enabled = false;
		layout.controller = Child(go, "Pad", typeof(SpriteRenderer));
		// The pad and the button group both sit at the station's origin.
		layout.transform.localPosition = layout.controller.transform.localPosition = Vector3.zero;
		for (int i = 0; i < padFields.Length; i++)
		{
			// Each named public field gets a fresh button with its display name; for example,
			// triangle gets "Y" on the Xbox station and "Triangle" on the PS3 one. A name with no
			// matching field throws.
			typeof(ControllerSetup).GetField(padFields[i]).SetValue(cs, new ControllerSetupButton { displayName = buttonNames[i] });
			GameObject button = Child(layout.gameObject, buttonNames[i], typeof(SpriteRenderer));
			// The buttons form two rows of eight, 0.4 apart. i % 8 picks the column, from x -1.4
			// to 1.4, and i / 8 picks the row, at y 1 or 1.4; i = 9 lands at (-1.0, 1.4).
			button.transform.localPosition = new Vector3((i % 8 - 3.5f) * 0.4f, 1 + i / 8 * 0.4f, 0);
			// The buttons list keeps padFields order.
			layout.buttons.Add(Get<SpriteRenderer>(button));
		}
	}
}
