// The hero hurt: its skin's hit flasher and its corner of the co-op HUD; the shield's raised and lowered
// poses (raised in front of the hero, bright) and its collider, tagged "Shield" on the shield layer (20),
// which the saws and blades meet.
using UnityEngine;

public static partial class Scenes
{
	static void BuildShield(Shield shield)
	{
		shield.color = Color.white;
		shield.darkColor = new Color(0.6f, 0.6f, 0.6f, 1);
		shield.raisedLocalPosition = new Vector3(0.5f, 0, 0);
		shield.loweredLocalPosition = new Vector3(-0.25f, -0.25f, 0);
		shield.loweredLocalEulers = new Vector3(0, 0, 20);
		shield.shieldColliderPrefab.tag = "Shield";
		shield.shieldColliderPrefab.layer = 20;
		Get<BoxCollider2D>(shield.shieldColliderPrefab).size = new Vector2(0.5f, 1.5f);
	}

	static void BuildHeroHurt(Hero hero)
	{
		hero.skinSpriteFlasher = Get<SpriteHitFlasher>(Child(hero.gameObject, "skin", typeof(SpriteHitFlasher), typeof(SpriteRenderer)));
		// each hero's corner of the co-op HUD: it shakes and glows red when its hero is hit
		PlayerHudManager huds = Get<MyUI>(GameObject.Find("/UI")).playerHudManager;
		PlayerHud hud = Get<PlayerHud>(Child(huds.gameObject, "PlayerHud " + hero.player.number, typeof(PlayerHud), typeof(PlayerHudIsShaking)));
		hud.damageGlow = Get<GUITexture>(Child(hud.gameObject, "damageGlow", typeof(GUITexture)));
		huds.huds.Add(hud);
	}
}
