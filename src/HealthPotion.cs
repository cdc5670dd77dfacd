/*
 * A consumable that sits in the hero's right arm. Init must run first because it sets the hero and
 * the resting pose. Pressing Attack, with ShieldBlock not held, the hero able to act, the weapon
 * wheel closed and charges left, does one of three things. Below max health the potion either
 * drinks, spawning a HealthPotionEffect on the hero, or, when a punishment or the hundred-health
 * challenge forbids potions, plays a refusal. In both cases one charge is spent and the arms, neck
 * and potion take a drinking pose with the empty sprite. Releasing Attack frees the neck, then
 * either hands a depleted potion to the inventory or restores the sprite and pose.
 */
using UnityEngine;

[System.Serializable]
public class HealthPotion : Consumable
{
	public static string fontColor = "#de4d50";

    public AudioSource consumeSound;
    public GameObject healthPotionEffectPrefab;

    public Sprite defaultSprite;
    public Sprite emptySprite;

    public override void Awake ()
	{
		gameObject.name = "Health Potion";
	}

	public override void Update ()
	{
		// Nothing is read while the game is paused at time scale zero.
		if (Time.timeScale <= 0)
			return;

		var consumeInput = HeroInput.GetActionDown (MimAction.Attack, hero); 
		var defend = HeroInput.GetAction (MimAction.ShieldBlock, hero);
		if (consumeInput && !defend && hero.CanDoStuff () && !hero.ui.weaponWheel.IsActive () && quantity > 0) {
			// At full health the attempt gives only the refusal sound and a screen shake, and no
			// charge is spent.
			if (hero.health < hero.maxHealth) {

				consumeSound.pitch = Random.Range (0.9f, 1.1f);

				HealthPotionEffect effect;
				if (hero.ui.punisher.finalPunishments.NoHealingPotions () || ChallengeManager.Get().currentChallenge.type == ChallengeType.OneHundredHealthChallenge) {
					hero.ui.vm.PlaySoundEffect (hero.keyRequiredSound);
					hero.ShakeScreen ();
					FloatingText.CreateFloatingText (transform.position, "No healing potions allowed!", Color.white, FloatingText.PotionConsumptionFontSize, hero);
				} else {
					hero.ui.vm.PlaySoundEffect (consumeSound);
					effect = (HealthPotionEffect)((GameObject)GameObject.Instantiate (healthPotionEffectPrefab)).GetComponent (typeof(HealthPotionEffect));
					effect.transform.parent = hero.transform;
					effect.hero = hero;
					effect.Init ();

					FloatingText.CreateFloatingText (transform.position, "Restoring health...", Color.white, FloatingText.PotionConsumptionFontSize, hero);

				}



				quantity--;
				// Clamped so quantity never goes below zero.
				if (quantity < 0)
					quantity = 0;
				
				hero.inventory.UpdateEquipmentText (false);
				((SpriteRenderer)GetComponent (typeof(SpriteRenderer))).sprite = emptySprite;

				hero.leftArm.transform.localScale = new Vector3 (1, 1, 1);
				hero.leftArm.transform.localEulerAngles = new Vector3 (hero.leftArm.transform.localEulerAngles.x, hero.leftArm.transform.localEulerAngles.y, 127);

				hero.rightArm.transform.localScale = new Vector3 (1, 1, 1);
				hero.rightArm.transform.localEulerAngles = new Vector3 (hero.rightArm.transform.localEulerAngles.x, hero.rightArm.transform.localEulerAngles.y, 112);

				((CreatureNeck)hero.neck.GetComponent (typeof(CreatureNeck))).enabled = false;
				hero.neck.transform.localEulerAngles = new Vector3 (hero.neck.transform.localEulerAngles.x, hero.neck.transform.localEulerAngles.y, 13.52539f);

				// The negative x scale mirrors the potion sprite for the drinking pose.
				transform.localPosition = new Vector3 (0.1024722f, -0.6901571f, 0);
				transform.localEulerAngles = new Vector3 (transform.localEulerAngles.x, transform.localEulerAngles.y, -14.5f);
				transform.localScale = new Vector3 (-0.330000f, 0.330000f, 1.000000f);
			} else {

				hero.ui.vm.PlaySoundEffect (hero.keyRequiredSound);
				hero.ShakeScreen ();
			}
		} else if (HeroInput.GetActionUp (MimAction.Attack, hero)) {
			((CreatureNeck)hero.neck.GetComponent (typeof(CreatureNeck))).enabled = true;
			// At zero charges the inventory handles the spent item. Otherwise the full sprite and
			// holding pose come back.
			if (quantity <= 0)
				hero.inventory.ProcessDepletedConsumable ();
			else {
				((SpriteRenderer)GetComponent (typeof(SpriteRenderer))).sprite = defaultSprite;
				ResetPositions ();
			}
		}
	}

	public override void Init (Hero newHero)
	{
		hero = newHero;
		gameObject.name = "Health Potion";
		((SpriteRenderer)GetComponent (typeof(SpriteRenderer))).sortingLayerName = "PathDwellers1";
		ResetPositions ();
		((HealthPotion)GetComponent (typeof(HealthPotion))).enabled = true;
	}

	public override void ResetPositions ()
	{
		hero.rightArm.transform.localEulerAngles = new Vector3 (hero.rightArm.transform.localEulerAngles.x, hero.rightArm.transform.localEulerAngles.y, 69); 
		hero.rightArm.transform.localScale = new Vector3 (hero.rightArm.transform.localScale.x, 1, hero.rightArm.transform.localScale.z);
		
		hero.leftArm.transform.localEulerAngles = new Vector3 (hero.leftArm.transform.localEulerAngles.x, hero.leftArm.transform.localEulerAngles.y, 64.24059f);
		// The left arm is shortened to 0.75 on y in the holding pose, while the right arm keeps a
		// y scale of 1.
		hero.leftArm.transform.localScale = new Vector3 (hero.leftArm.transform.localScale.x, 0.75f, hero.leftArm.transform.localScale.z);

		// The potion is parented to the right arm before the local values are set, so they apply
		// in the arm's space.
		transform.parent = hero.rightArm.transform;
		transform.localScale = new Vector3 (0.330000f, 0.330000f, 1.000000f);
		transform.localEulerAngles = new Vector3 (transform.localEulerAngles.x, transform.localEulerAngles.y, -69);
		transform.localPosition = new Vector3 (0.1601632f, -0.5847154f, 0);


	}

}
