using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class Weapon2 : InventoryItem {

    public int level;

    public int baseDamage;

    public Vector3 localPosition;
    public AudioSource equipSound;

    public List<Creature> creaturesAttacked = new List<Creature>();


    public AudioSource hitWallSound;
    public GameObject solidHitSparksPrefab;
    public GameObject sparksPoint;
    public bool hasHitSomethingSolid;

    public ArmToUse armToUse;

    



    public override void Vibrate(Hero h) {
        h.vibrator.AddVibration(0.35f, 0.15f);
    }

    public override void Awake() {
        hasHitSomethingSolid = false;
        baseDamage = 1;
    }

    public override void ResetHeroArmPositions() {

    }
    
    public override void Init(Hero newHero) {

    }
    
    public override void DealMeleeDamageToMonster(Monster monster, Hero hero, int damageAmount, bool isCrit) {
        if (!creaturesAttacked.Contains(monster)) {
            hero.stats.damageDealt += damageAmount;
            monster.DealDamage(damageAmount, DamageImpactType.Melee, gameObject, isCrit, hero);

            float randAmount = Random.Range(80f, 100f);
            if (hero.transform.localScale.x < 0) {
                randAmount *= -1;
            }
            monster.gameObject.GetComponent<Rigidbody2D>().velocity = monster.gameObject.GetComponent<Rigidbody2D>().velocity * 0.1f;
            monster.gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(randAmount, Random.Range(100f, 150f)));

            creaturesAttacked.Add(monster);
        }
    }
    
    public override void MeleeWeaponHitSomethingSolid(Hero hero) {
        if (!hasHitSomethingSolid) {
            hasHitSomethingSolid = true;

            hero.DealDamage(0, ElementType.SacrificialKittens);

            if (solidHitSparksPrefab) {
                Instantiate(solidHitSparksPrefab, sparksPoint.transform.position, Quaternion.identity);
            }
            float deflectAmount = hero.transform.localScale.x < 0 ? 75 : -75;
            if (gameObject.tag == "SpikedClub") {
                deflectAmount *= 2.0f;
            }
            hero.GetComponent<Rigidbody2D>().AddForce(new Vector2(deflectAmount, 50));

            Vibrate(hero);

            if (hitWallSound) {
                hitWallSound.pitch = Random.Range(0.9f, 1.1f);
                hero.ui.vm.PlaySoundEffect(hitWallSound);
            }
        }
    }
}
