// What the hero can interact with, shaped as the prefabs hold it: trigger boxes on layer 23 a tile wide
// (scale 3) that the hero stands in, the locked block a wall tile with its trigger reaching past it, the
// elevator's button panel over its platform, the kittens in the basket, the NPCs' talking radius, Old Man
// Mazaar's name; the hero's revive trigger and bar (off until the hero dies) and, in co-op, its own prompt.
using System;
using UnityEngine;

public static partial class Scenes
{
	static void BuildInteractives(PrefabMaster p, LevelCreator lc)
	{
		Get<BoxCollider2D>(p.lockedBlock).size = new Vector2(3, 3);
		Box(p.lockedBlock.transform.Find("InteractionTrigger").gameObject, new Vector2(5, 3));
		foreach (GameObject go in new GameObject[] { p.vsyncTerminal, p.waypoint, p.pixelKittenBasket })
			Box(go, new Vector2(3, 3));
		for (int i = 0; i < 9; i++)
			Get<PixelKittenBasket>(p.pixelKittenBasket).kittens.Add(Child(p.pixelKittenBasket, "Kitten", typeof(SpriteRenderer)));
		Get<BoxCollider2D>(p.elevator).size = new Vector2(3, 1);
		GameObject panel = p.elevator.transform.Find("ButtonPanel").gameObject;
		panel.transform.localPosition = new Vector3(0, 1.5f, 0);
		Box(panel, new Vector2(3, 3));
		if (!lc.oldMan1Prefab.GetComponent(typeof(NPC)))
			((NPC)lc.oldMan1Prefab.AddComponent(typeof(NPC))).npcName = "Old Man Mazaar";
		foreach (GameObject go in EngineHost.AllObjects())
			if (go.tag == "Conversation" && go.GetComponent(typeof(CircleCollider2D)))
				Get<CircleCollider2D>(go).radius = 2;
	}

	static void Box(GameObject go, Vector2 size)
	{
		BoxCollider2D box = Get<BoxCollider2D>(go);
		box.size = size;
		box.isTrigger = true;
	}

	static void BuildHeroInteraction(Hero hero)
	{
		hero.reviveTrigger = Child(hero.gameObject, "ReviveTrigger", typeof(BoxCollider2D));
		hero.reviveTrigger.tag = "DeadHero";
		hero.reviveTrigger.layer = 23;
		Box(hero.reviveTrigger, new Vector2(3, 3));
		hero.reviveTrigger.SetActive(false);
		hero.reviveBar = (ReviveBar)Child(hero.gameObject, "ReviveBar", typeof(ReviveBar)).GetComponent(typeof(ReviveBar));
		hero.reviveBar.gameObject.SetActive(false);
		// each co-op hero shows its own prompt; the first uses the UI's
		if (hero.player.number > 1)
			hero.interactionText = Get<InteractionText>(Child(GameObject.Find("/UI"), "interactionText " + hero.player.number, typeof(InteractionText), typeof(GUIText)));
	}
}
