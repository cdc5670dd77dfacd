using UnityEngine;

[System.Serializable]
public class IceWand : WeaponWithAutoaim {

	[System.NonSerialized]
	public static string fontColor = "#8fd8ff";

	// Attack fires a bolt from the wand at the closest monster in front, else the closest boss body; the bolt does the rest.
	public override void LateUpdate() {
		if (Attack(hero, false)) {
			GameObject go = (GameObject)Instantiate(projectilePrefab, sparksPoint.transform.position, Quaternion.identity);
			go.SetActive(true);
			IceWandBolt bolt = (IceWandBolt)go.GetComponent(typeof(IceWandBolt));
			bolt.hero = hero;
			bolt.damage = RollDamage(hero, out bolt.damageIsCrit);
			bolt.targetCreature = GetClosestMonster(sparksPoint.transform.position, false);
			if (!bolt.targetCreature) {
				bolt.targetBossBody = GetClosestBossBody(sparksPoint.transform.position, false);
			}
		}
	}
}
