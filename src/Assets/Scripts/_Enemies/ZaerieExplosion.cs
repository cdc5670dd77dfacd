/*
 * Plays a one-off explosion effect: sound and particle bursts on Init, then the gradient fades
 * from 0.5 alpha to 0 over 1.2 s, and the object returns to its pool after 2 s.
 */
using Boo.Lang;
using System;
using UnityEngine;
using Random = UnityEngine.Random;

[Serializable]
public class ZaerieExplosion : MonoBehaviour
{
	public SmoothStepHelper ssh;
	
	public SpriteRenderer gradient;
	
	public Hero hero;
	
	public ParticleSystem orangeExplosion;
	
	public ParticleSystem smoke;
	
	public virtual void Init(Hero newHero)
	{
		hero = newHero;
		ssh = SmoothStepHelper.CreateWithDuration(1.2f);
		Invoke("DestroyThis", 2f);
		hero.ui.vm.PlaySoundEffect(GetComponent<AudioSource>());
		orangeExplosion.Emit(80);
		smoke.Emit(40);
		((ZaerieExplosion)GetComponent(typeof(ZaerieExplosion))).enabled = true;
	}
	
	public virtual void Update()
	{
		float percentage = ssh.GetPercentage();
		float alpha = Mathf.SmoothStep(0.5f, 0f, percentage);
		Color color = gradient.color;
		color.a = alpha;
		gradient.color = color;
	}
	
	public virtual void DestroyThis()
	{
		((PooledObject)GetComponent(typeof(PooledObject))).AddToPool();
	}
	
	public virtual void Main()
	{
	}
}
