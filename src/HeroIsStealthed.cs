/*
 * Fades the hero into stealth and back. FadeOut marks the hero stealthed, records the sprites to
 * fade with their current colors, shows the eyes and dagger glow at zero alpha, and enables this
 * component. Over 0.75 seconds, Update eases skin toward black, fades the recorded sprites out,
 * raises the eyes and glow, and dims the dagger to half. It then logs the stealth and disables
 * itself. Unstealth restores skin, recorded colors and dagger alpha, hides the effects and clears
 * the stealthed state.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

[System.Serializable]
public class HeroIsStealthed : MonoBehaviour {
	public Hero hero;
	
	public SmoothStepHelper ssh;
	/// <summary>
	/// The skin and skin-shadow lists are not filled here; FadeOut only uses them to keep their
	/// sprites out of the fade list.
	/// </summary>
	public List<SpriteRenderer> skinSpriteRenderers;
	public List<SpriteRenderer> skinShadowSpriteRenderers;
	/// <summary>
	/// These are parallel lists: otherSpriteRendererColors[i] is the color that
	/// otherSpriteRenderers[i] had when FadeOut ran. It is the color faded from and later restored.
	/// </summary>
	public List<SpriteRenderer> otherSpriteRenderers;
	public List<Color> otherSpriteRendererColors;
	
	public Color blackSkinColor;
	public Color emeraldEyeColor;
	
	public float timeCheck;
	public SpriteRenderer emeraldDagger;
	
	public Color normalHeroEmeraldDaggerGlow;
	public AudioSource fadeOutSound;
	
	public HeroIsStealthed () {
		skinSpriteRenderers = new List<SpriteRenderer>();
		skinShadowSpriteRenderers = new List<SpriteRenderer>();
		otherSpriteRenderers = new List<SpriteRenderer>();
		otherSpriteRendererColors = new List<Color>();
	}
	
	public virtual void FadeOut(){
		hero.isStealthed = true;
		// Cleared first so that a repeated FadeOut doesn't keep stale or duplicate entries.
		otherSpriteRenderers.Clear();
		otherSpriteRendererColors.Clear();
		// A sprite carrying the EmeraldDagger script is kept as the dagger, so its alpha can be
		// handled apart from the others.
		foreach(Component component in hero.gameObject.GetComponentsInChildren(typeof(SpriteRenderer))){
			SpriteRenderer spriteRenderer = (SpriteRenderer)component.gameObject.GetComponent(typeof(SpriteRenderer));
			EmeraldDagger emeraldDaggerScript = (EmeraldDagger)spriteRenderer.gameObject.GetComponent(typeof(EmeraldDagger));
			if(emeraldDaggerScript){
				emeraldDagger = (SpriteRenderer)emeraldDaggerScript.GetComponent(typeof(SpriteRenderer));
			}
			// Skin, skin shadow, the white of the eyes, the dagger and the object named
			// EmeraldDaggerGlow are excluded, because Update drives each of them separately.
			if(!skinSpriteRenderers.Contains(spriteRenderer) && !skinShadowSpriteRenderers.Contains(spriteRenderer) && hero.eyesWhite != spriteRenderer && !emeraldDaggerScript && spriteRenderer.gameObject.name != "EmeraldDaggerGlow"){
				otherSpriteRenderers.Add(spriteRenderer);
				otherSpriteRendererColors.Add(spriteRenderer.color);
			}
		}
		ssh = SmoothStepHelper.CreateWithDuration(0.75f);
		
		// The eyes take the emerald color but start transparent, and Update raises their alpha.
		hero.eyesWhite.color = emeraldEyeColor;
		Color eyesWhiteColor = hero.eyesWhite.color;
		eyesWhiteColor.a = 0;
		hero.eyesWhite.color = eyesWhiteColor;
		hero.eyesWhite.gameObject.SetActive(true);
		hero.emeraldStealthSmoke.enableEmission = true;
		hero.emeraldStealthSmoke2.Emit(24);
		Color emeraldDaggerGlowColor = hero.emeraldDaggerGlow.color;
		emeraldDaggerGlowColor.a = 0;
		hero.emeraldDaggerGlow.color = emeraldDaggerGlowColor;
		hero.emeraldDaggerGlow.gameObject.SetActive(true);
		
		hero.ui.vm.PlaySoundEffect(fadeOutSound);
		
		((HeroIsStealthed)GetComponent(typeof(HeroIsStealthed))).enabled = true;
	}
	
	public virtual void Unstealth(){
		timeCheck = Time.time;
		// Runs if either the stealth component is enabled or the hero is marked stealthed.
		if(hero.stealthComponent.enabled || hero.isStealthed){
			if(hero.ui.cameraContainer.stealthKillZoom.zoomingIn){
				hero.ui.cameraContainer.stealthKillZoom.Zoom(false);
			}
			hero.eyesWhite.gameObject.SetActive(false);
			foreach(SpriteRenderer skinSpriteRenderer in skinSpriteRenderers){
				skinSpriteRenderer.color = hero.skinColor;
			}
			foreach(SpriteRenderer otherSpriteRenderer in otherSpriteRenderers){
				if(otherSpriteRenderer){
					// IndexOf finds each renderer's saved color, and destroyed renderers fail the
					// Unity null check and are skipped.
					otherSpriteRenderer.color = otherSpriteRendererColors[otherSpriteRenderers.IndexOf(otherSpriteRenderer)];
				}
			}
			// The smoke burst and the "wore off" log entry happen only when the hero was actually
			// stealthed.
			if(hero.isStealthed){
				hero.emeraldStealthSmoke2.Emit(50);
				hero.isStealthed = false;
				if(hero && hero.ui && hero.ui.combatLog){
					CombatLog combatLog = hero.ui.combatLog;
					hero.ui.combatLog.AddEntryWithTextures("Your <color=" + EmeraldDagger.fontColor + ">Stealth</color> wore off.", combatLog.stealthTexture,  combatLog.rightArrowTexture, combatLog.heroTexture);
				}
			}
			if(emeraldDagger){
				Color emeraldDaggerColor = emeraldDagger.color;
				emeraldDaggerColor.a = 1;
				emeraldDagger.color = emeraldDaggerColor;
				// Cleared so that the next FadeOut looks for the dagger again.
				emeraldDagger = null;
			}
			Color emeraldDaggerGlowColor = hero.emeraldDaggerGlow.color;
			emeraldDaggerGlowColor.a = 0;
			hero.emeraldDaggerGlow.color = emeraldDaggerGlowColor;
			hero.emeraldDaggerGlow.gameObject.SetActive(false);
			hero.emeraldStealthSmoke.enableEmission = false;
			if(hero.stealthComponent.enabled){
				hero.stealthComponent.enabled = false;
			}
		}
	}
	
	public virtual void Update () {
		// Every value follows ssh's percentage, which goes from 0 to 1 over 0.75 seconds, eased by
		// SmoothStep. For example, at 0.5 the recorded sprites sit at half their saved alpha.
		foreach(SpriteRenderer skinSpriteRenderer in skinSpriteRenderers){
			skinSpriteRenderer.color = Color.Lerp(hero.skinColor, blackSkinColor, Mathf.SmoothStep(0, 1, ssh.GetPercentage()));
		}
		foreach(SpriteRenderer otherSpriteRenderer in otherSpriteRenderers){
			if(otherSpriteRenderer){
				float newA = Mathf.SmoothStep(otherSpriteRendererColors[otherSpriteRenderers.IndexOf(otherSpriteRenderer)].a, 0, ssh.GetPercentage());
				Color spriteRendererColor = otherSpriteRenderer.color;
				spriteRendererColor.a = newA;
				otherSpriteRenderer.color = spriteRendererColor;
			}
		}
		float eyesWhiteA = Mathf.SmoothStep(0, 1, ssh.GetPercentage());
		Color eyesWhiteColor = hero.eyesWhite.color;
		eyesWhiteColor.a = eyesWhiteA;
		hero.eyesWhite.color = eyesWhiteColor;
		hero.emeraldDaggerGlow.color = Color.Lerp(new Color(0, 0, 0, 0), normalHeroEmeraldDaggerGlow, Mathf.SmoothStep(0, 1, ssh.GetPercentage()));
		if(emeraldDagger){
			// The dagger ends half visible: alpha 1 at the start and 0.5 at the end.
			float daggerAlpha = Mathf.SmoothStep(1, 0.5f, ssh.GetPercentage());
			Color emeraldDaggerColor = emeraldDagger.color;
			emeraldDaggerColor.a = daggerAlpha;
			emeraldDagger.color = emeraldDaggerColor;
		}
		// Logged once, since disabling the component stops later Update calls.
		if(ssh.IsDone()){
			CombatLog combatLog = hero.ui.combatLog;
			hero.ui.combatLog.AddEntryWithTextures("Your <color=" + EmeraldDagger.fontColor + ">Emerald Dagger</color> cloaked you with <color=" + EmeraldDagger.fontColor + ">Stealth</color>.", combatLog.emeraldDaggerTexture, combatLog.plusTexture, combatLog.stealthTexture);
			((HeroIsStealthed)GetComponent(typeof(HeroIsStealthed))).enabled = false;
		}
	}
}
