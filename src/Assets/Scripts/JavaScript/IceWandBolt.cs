using System;
using UnityEngine;
using UnityEngine.UI;
using InControl;
using Boo.Lang.Runtime;

[Serializable]
public class IceWandBolt : MonoBehaviour
{
	public Creature targetCreature;

	public BossBody targetBossBody;

	public float movementSpeed;

	public Hero hero;

	public float distanceThreshold;

	public AudioClip explosionClip;

	public int damage;

	public bool damageIsCrit;

	public ParticleSystem particleTrail;

	public virtual void Update()
	{
		if (!targetCreature && !targetBossBody)
		{
			Explode();
		}
		else
		{
			Vector3 vector = ((targetCreature != null) ? ((Component)targetCreature).transform.position : ((Component)targetBossBody).transform.position);
			((Component)this).transform.position = Vector3.MoveTowards(((Component)this).transform.position, vector, movementSpeed * Time.deltaTime);
			if (!(Vector3.Distance(((Component)this).transform.position, vector) > distanceThreshold))
			{
				string text = null;
				if (targetCreature)
				{
					Monster monster = (Monster)((Component)targetCreature).GetComponent(typeof(Monster));
					if (monster.health > 0)
					{
						Vector3 position = ((!monster.floatingTextSpawnPoint) ? ((Component)monster).transform.position : monster.floatingTextSpawnPoint.transform.position);
						FloatingText.CreateFloatingText(position, FloatingText.FormatDamageForText(damage), Color.white, (int)((!damageIsCrit) ? FloatingText.DamageDealtFontSize : (FloatingText.DamageDealtFontSize * 1.25f)), hero);
					}
					((Component)monster).GetComponent<Rigidbody2D>().mass = 1.5f;
					if ((Zaerie)((Component)monster).GetComponent(typeof(Zaerie)))
					{
						((Component)monster).GetComponent<Rigidbody2D>().gravityScale = 0.02f;
					}
					hero.stats.damageDealt = hero.stats.damageDealt + damage;
					monster.DealDamage(damage, DamageImpactType.Melee, ((Component)this).gameObject, damageIsCrit, hero);
					hero.passives.GiveHealthOnHit();
					((Component)monster).GetComponent<Rigidbody2D>().AddForce(new Vector2((float)0, UnityEngine.Random.Range(115f, 115f)));
					((Creature)monster).ActivateIcicles();
					text = CombatLog.FormatStringWithColorTag(((Component)monster).gameObject.name);
					hero.ui.combatLog.AddEntryWithTextures("Your <color=" + IceWand.fontColor + ">Ice Wand</color> chilled " + text + " for " + damage + " damage.", hero.ui.combatLog.iceWandTexture, null, null);
					Explode();
				}
				else if (targetBossBody)
				{
					hero.stats.damageDealt = hero.stats.damageDealt + damage;
					targetBossBody.DealDamageAndStuff(damage, ((Component)this).transform.position, true, damageIsCrit);
					hero.passives.GiveHealthOnHit();
					text = CombatLog.FormatStringWithColorTag(((Component)targetBossBody.boss).gameObject.name);
					hero.ui.combatLog.AddEntryWithTextures("Your <color=" + IceWand.fontColor + ">Ice Wand</color> chilled " + text + " for " + damage + " damage.", hero.ui.combatLog.iceWandTexture, null, null);
					Explode();
				}
			}
		}
	}

	public virtual void Explode()
	{
		((Component)hero.ui.iceWandBoltExplosion.transform).transform.position = ((Component)this).transform.position;
		hero.ui.iceWandBoltExplosion.Emit(45);
		AudioSource.PlayClipAtPoint(explosionClip, ((Component)this).transform.position, hero.ui.vm.sfxLevel * 0.1f);
		hero.levelCreator.AddToCurrentLevel(((Component)particleTrail).gameObject);
		particleTrail.enableEmission = false;
		e selfDestructor = (e)((Component)particleTrail).gameObject.AddComponent(typeof(e));
		selfDestructor.Invoke("SelfDestruct", 0.75f);
		UnityEngine.Object.Destroy(((Component)this).gameObject);
	}

	public virtual void Main()
	{
	}
}
