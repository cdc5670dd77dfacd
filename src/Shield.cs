/*
 * Runs the hero's equipped shield: attaching it to a hero, switching it between raised and lowered
 * poses from the block input, and reacting to hits. Raising and lowering swap the sprite colour,
 * sorting orders, local pose, feet dust rate and mobile button label, and toggle a separate
 * ShieldCollider object that Awake instantiates and OnDestroy removes. Equip takes over from the
 * hero's previous shield, calls AcquireEquipment when the shield is not yet listed, and reports
 * rarity-based achievements.
 */
using System;
using System.Linq;
using UnityEngine;

[Serializable]
public class Shield : MonoBehaviour {

    public Vector3 prefabLocalScale;
    public string textID;
    /// <summary>
    /// The colour is static, so every shield shares one value instead of holding its own.
    /// </summary>
    [NonSerialized]
    public static string fontColor = "#a18000";
    public Color color;
    public Color darkColor;
    public AudioSource raiseAudioSource;
    public AudioSource lowerAudioSource;
    public AudioSource blockAudioSource;
    public Vector3 loweredLocalPosition;
    public Vector3 loweredLocalEulers;
    public Vector3 raisedLocalPosition;
    public Vector3 raisedLocalEulers;
    public SpriteRenderer spriteRenderer;
    public GameObject shieldColliderPrefab;
	/// <summary>
	/// The collider lives as its own object outside this transform, which is why Awake creates it
	/// and OnDestroy destroys it explicitly.
	/// </summary>
	public ShieldCollider shieldCollider;
	public ShieldState state;
	public Hero hero;
    public SpriteRenderer shadow;
    public float chestXOffset;

    public virtual void Vibrate() {
        hero.vibrator.AddVibration(0.35f, 0.15f);
    }

    public new virtual void OnDestroy() {
        if ( shieldCollider ) {
            Destroy(shieldCollider.gameObject);
        }
    }

    public virtual void Equip(Hero newHero) {
        hero = newHero;
        EquipmentAttributes equipmentAttributes = (EquipmentAttributes)GetComponent(typeof(EquipmentAttributes));
        // Reparenting and creating the UI panel item happen only when the shield is not yet under
        // this hero, so equipping it again adds no duplicate panel entry.
        if ( transform.parent != hero.transform ) {
            transform.parent = hero.transform;
            // Without EquipmentAttributes, a generic name and description are used instead.
            string detailedDescription = !equipmentAttributes ? "It's a shield." : equipmentAttributes.detailedDescription;
            string equipmentName = !equipmentAttributes ? "Shield" : equipmentAttributes.equipmentName;
            MassiveGuiPanelItem massiveGuiPanelItem = hero.ui.massiveGui.leftPanel.CreateItem(equipmentName, "#ffffff", detailedDescription, gameObject, hero.ui.massiveGui.shieldsCat, hero);
            massiveGuiPanelItem.ResizeForEquipment();
        }
        Shield shield = (Shield)GetComponent(typeof(Shield));
        // The old shield is deactivated rather than destroyed; if it is this same shield, it is
        // deactivated here and reactivated just below.
        if ( hero.shield ) {
            hero.shield.gameObject.SetActive(false);
        }
        hero.shield = shield;
        if ( !shield.gameObject.activeSelf ) {
            shield.gameObject.SetActive(true);
        }
        hero.passives.UpdateGearAmounts();
        // Every equip leaves the shield in the lowered pose without a sound.
        LowerShield(false);
        if ( !hero.em.shields.Contains(shield) ) {
            hero.em.AcquireEquipment(gameObject);
        }
        // Reparenting under the hero keeps the world scale and so changes the local scale, which
        // is why the prefab scale is restored here.
        transform.localScale = prefabLocalScale;
        if ( equipmentAttributes && hero.CanSubmitAchievements() ) {
            int rarity = equipmentAttributes.rarity;
            // Rarities 5, 6 and 7 each send one achievement message; any other rarity sends
            // nothing.
            switch ( rarity ) {
                case 5:
                    hero.ui.achievementHelper.SendMessage("LegendaryShield");
                    break;
                case 6:
                    hero.ui.achievementHelper.SendMessage("MythicalShield");
                    break;
                case 7:
                    hero.ui.achievementHelper.SendMessage("OtherworldlyShield");
                    break;
            }
        }
    }

    public virtual bool IsRaised() {
        return state == ShieldState.Raised;
    }

    /// <summary>
    /// The block audio source is enabled before it is played, then sparks spawn at the impact point
    /// and the screen shakes.
    /// </summary>
    public virtual void HitShield(Vector3 impactPoint) {
        blockAudioSource.enabled = true;
        hero.ui.vm.PlaySoundEffect(blockAudioSource);
        UnityEngine.Object.Instantiate(hero.shieldBlockSparkPrefab, impactPoint, Quaternion.identity);
        hero.ShakeScreen();
    }

    public new virtual void Awake() {
        // Equip copies prefabLocalScale onto the transform, so a zero value would shrink the
        // shield to nothing; that case is logged as an error.
        if ( prefabLocalScale == Vector3.zero ) {
            Debug.LogError("WARNING: Shield " + gameObject.name + " has no prefabLocalScale set.");
        }
        hero = Hero.GetHero();
        spriteRenderer = (SpriteRenderer)GetComponent(typeof(SpriteRenderer));
        // A collider is created only when none was assigned, and it gets a back-reference to this
        // shield for its LateUpdate tracking.
        if ( !shieldCollider ) {
			GameObject shieldColliderGameObject = (GameObject)UnityEngine.Object.Instantiate(shieldColliderPrefab);
			shieldCollider = (ShieldCollider)shieldColliderGameObject.GetComponent(typeof(ShieldCollider));
			shieldCollider.shield = (Shield)GetComponent(typeof(Shield));
        }
        // LowerShield uses spriteRenderer, shieldCollider and hero, so it runs only after they are
        // set above.
        LowerShield(false);
    }

    /// <summary>
    /// While the block action is held, the shield rises once from Lowered; releasing the action or
    /// opening the weapon wheel lowers it with a sound. Nothing changes while CanDoStuff is false.
    /// </summary>
    public new virtual void Update() {
        if ( hero.CanDoStuff() ) {
            if ( HeroInput.GetAction(MimAction.ShieldBlock, hero) && !hero.ui.weaponWheel.IsActive() ) {
                if ( state == ShieldState.Lowered ) {
                    RaiseShield();
                }
            }
            else if ( state == ShieldState.Raised ) {
                LowerShield(true);
            }
        }
    }

    public virtual void RaiseShield() {
        // Raising the shield breaks stealth.
        hero.stealthComponent.Unstealth();
        state = ShieldState.Raised;
        hero.feetDust.emissionRate = 10;
        spriteRenderer.color = color;
        // The shadow always sits one sorting order below the shield: 6 and 5 when raised, -2 and
        // -3 when lowered.
        spriteRenderer.sortingOrder = 6;
        shadow.sortingOrder = 5;
        transform.localPosition = raisedLocalPosition;
        transform.localEulerAngles = raisedLocalEulers;
        shieldCollider.gameObject.SetActive(true);
		raiseAudioSource.pitch = UnityEngine.Random.Range(0.8f, 1.0f);
        hero.ui.vm.PlaySoundEffect(raiseAudioSource);
        // GetComponent is called directly on equippedItem, so the hero must have an equipped item
        // here.
        FlagBanner flagBanner = (FlagBanner)hero.inventory.equippedItem.GetComponent(typeof(FlagBanner));
        if ( flagBanner ) { // If the hero just picked up a flag, then instead of holding the flag while bringing up the shield, we equip the weapon he was using before
            if ( hero.inventoryItemHeldBeforePickingUpFlag && hero.inventoryItemHeldBeforePickingUpFlag.gameObject ) {
                hero.inventory.Equip(hero.inventoryItemHeldBeforePickingUpFlag.gameObject, true);
			}
			else {
                // First and then Last equips two items in turn; with a single item both calls
                // equip the same item, and First throws if the list is empty.
                hero.inventory.Equip(hero.inventory.items.First<InventoryItem>().gameObject, false); // otherwise, equip the first item in the hero's inventory
                hero.inventory.Equip(hero.inventory.items.Last<InventoryItem>().gameObject, false); // then equip the last item in the inventory
            }
        }
        if ( hero.mobileButtonArea ) {
            hero.mobileButtonArea.shieldText.text = "Lower Shield";
        }
    }

    /// <summary>
    /// Awake and Equip pass false for a silent change, while Update passes true; the pitch is
    /// randomised between 0.8 and 1.0, like the raise sound.
    /// </summary>
    public virtual void LowerShield(bool playSound) {
		state = ShieldState.Lowered;
        hero.feetDust.emissionRate = 20;
		spriteRenderer.color = darkColor;
        spriteRenderer.sortingOrder = -2;
        shadow.sortingOrder = -3;
        transform.localPosition = loweredLocalPosition;
        transform.localEulerAngles = loweredLocalEulers;
		shieldCollider.gameObject.SetActive(false);
		if ( playSound ) {
		    lowerAudioSource.pitch = UnityEngine.Random.Range(0.8f, 1.0f);
            hero.ui.vm.PlaySoundEffect(lowerAudioSource);
        }
        if ( hero.mobileButtonArea ) {
            hero.mobileButtonArea.shieldText.text = "Raise Shield";
        }
    }

}
