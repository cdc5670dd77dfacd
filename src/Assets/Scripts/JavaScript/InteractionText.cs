/*
 * Keeps an interaction prompt's GUI pieces in step: the background is resized to fit the prompt
 * text, and the button icon follows the hero's interact binding.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class InteractionText : MonoBehaviour
{
	public GUITexture background;

	public GUIText controllerButton;

	public GUITexture borderTop;

	public GUITexture borderBottom;

	public GUITexture borderLeft;

	public GUITexture borderRight;

	public Text canvasText;

	public virtual void UpdateBackgroundWidth()
	{
		Rect rect = GetComponent<GUIText>().GetScreenRect();
		// Adds 20 pixels of padding to the text width: 180 wide text gives a 200 wide background.
		float width = rect.width + 20;
		Rect inset = background.pixelInset;
		inset.width = width;
		background.pixelInset = inset;
	}

	public virtual void UpdateButtonMaterial(Hero hero)
	{
		controllerButton.material = HeroInput.GetButtonMaterialFromButtonName(hero.input.interact.gamepadButtonString, hero);
	}

	public virtual void Main()
	{
	}
}
