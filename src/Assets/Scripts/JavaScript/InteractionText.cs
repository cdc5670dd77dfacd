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
		Rect rect = ((GUIElement)((Component)this).GetComponent<GUIText>()).GetScreenRect();
		float width = rect.width + 20;
		Rect rect2 = background.pixelInset;
		rect2.width = width;
		background.pixelInset = rect2;
	}

	public virtual void UpdateButtonMaterial(Hero hero)
	{
		controllerButton.material = HeroInput.GetButtonMaterialFromButtonName(hero.input.interact.gamepadButtonString, hero);
	}

	public virtual void Main()
	{
	}
}
