/*
 * Checks each frame for a hit along one blade of the Leaper, by line-casting between two marker
 * objects. A hit on a hero deals the Leaper's base damage and logs it, unless the hero can block
 * it, in which case it counts as a shield block, as a hit on a shield does. Any hit pushes the
 * Leaper and the hero apart and then disables this blade, which stays off until Leaper turns it
 * back on at its next leap or when it becomes angry.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class LeaperBlade : MonoBehaviour
{
    public Leaper leaper;
    public GameObject pointA;
    public GameObject pointB;
    
    public LeaperBlade()
    {
    }
    
    public virtual void Update()
    {
        Vector3 lineStart;
        lineStart = default(Vector3);
        Vector3 lineEnd;
        lineEnd = default(Vector3);
        // The cast normally runs from the left point to the right one; while the Leaper is flipped
        // (negative x scale) it always runs from pointA to pointB.
        if (this.pointA.transform.position.x < this.pointB.transform.position.x || this.leaper.transform.localScale.x < 0) 
        {
            lineStart = this.pointA.transform.position;
            lineEnd = this.pointB.transform.position;
        }
        else
        {
            lineStart = this.pointB.transform.position;
            lineEnd = this.pointA.transform.position;
        }
        // Only colliders on layer mask 1056768 are detected; the first one hit is the one handled.
        RaycastHit2D raycastHit2D = Physics2D.Linecast(lineStart, lineEnd, 1056768);
        if (raycastHit2D) 
        {
            Vector3 textPosition;
            textPosition = default(Vector3);
            Hero hero = this.leaper.hero;
            CombatLog combatLog = hero.ui.combatLog;
            switch (raycastHit2D.collider.gameObject.tag) 
            {
            case "Hero":
                // A hero that cannot take damage gets no damage and no block entry, but the
                // knockback and blade shutdown below still happen.
                if (hero.CanTakeDamage()) if (!hero.CanBlockExplosion(this.leaper.transform.position)) 
                {
                    if (hero.floatingTextSpawnPoint) textPosition = hero.floatingTextSpawnPoint.transform.position; else textPosition = raycastHit2D.point;
                    // The floating text and combat log show the value DealDamage returns, not
                    // baseDamage.
                    int damage = hero.DealDamage(this.leaper.monster.baseDamage, ElementType.Physical);
                    FloatingText.CreateFloatingText(textPosition, FloatingText.FormatDamageForText(damage), Color.white, FloatingText.HeroTookDamageFontSize, hero);
                    hero.ui.prefabMaster.CreateBloodSplat(raycastHit2D.point);
                    hero.ui.EmitBloodSplashAtPosition(raycastHit2D.point);
                    hero.ui.combatLog.AddEntryWithTextures(CombatLog.WrapTextWithDamageReceivedColor(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("<color=", Leaper.fontColor), ">Leaper's Blades</color> lashed you for "), damage), " damage.")), hero.ui.combatLog.leaperTexture, null, null);
                }
                else
                {
                    // A block the hero can make against the Leaper's position is treated exactly
                    // like a hit on the Shield tag below.
                    hero.stats.shieldBlocks = hero.stats.shieldBlocks + 1;
                    hero.shield.Vibrate();
                    FloatingText.CreateFloatingText(raycastHit2D.point, "Blocked", Color.white, FloatingText.BlockedFontSize, hero);
                    hero.shield.HitShield(raycastHit2D.point);
                    combatLog.AddEntryWithTextures(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Your <color=", Shield.fontColor), ">Shield</color> blocked <color="), Leaper.fontColor), ">Leaper's Blades</color>."), combatLog.shieldTexture, combatLog.shieldTexture, combatLog.leaperTexture);
                }
                break;
            case "Shield":
                hero.stats.shieldBlocks = hero.stats.shieldBlocks + 1;
                hero.shield.Vibrate();
                FloatingText.CreateFloatingText(raycastHit2D.point, "Blocked", Color.white, FloatingText.BlockedFontSize, hero);
                hero.shield.HitShield(raycastHit2D.point);
                combatLog.AddEntryWithTextures(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Your <color=", Shield.fontColor), ">Shield</color> blocked <color="), Leaper.fontColor), ">Leaper's Blades</color>."), combatLog.shieldTexture, combatLog.shieldTexture, combatLog.leaperTexture);
                break;
            }
            // The push sends the Leaper away from the hero: when it is left of the hero pushX is
            // between -250 and -350, otherwise between 250 and 350, plus 200 to 300 upward.
            float pushX = (!(this.leaper.transform.position.x < hero.transform.position.x)) ? UnityEngine.Random.Range(250f, 350f) : UnityEngine.Random.Range(-250f, -350f);
            this.leaper.GetComponent<Rigidbody2D>().AddForce(new Vector2(pushX, UnityEngine.Random.Range(200f, 300f)));
            // The hero gets a quarter of that push in the other direction; for example -300
            // becomes +75, with 100 to 200 upward.
            pushX *= -0.25f;
            hero.GetComponent<Rigidbody2D>().AddForce(new Vector2(pushX, UnityEngine.Random.Range(100f, 200f)));
            ((LeaperBlade)this.GetComponent(typeof(LeaperBlade))).enabled = false;
        }
    }

    public virtual void Main()
    {
    }
}
