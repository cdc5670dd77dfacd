/*
 * Shows an equipment popup above a treasure chest. SetText fills the text through the base class,
 * turns the chest position and lid top into screen pixels, places the popup and its pointer
 * triangle, then shows the popup and returns whether the loot is an upgrade. Update hides the
 * popup each frame, so it stays visible only while SetText keeps being called.
 */
using System;
using UnityEngine;

[Serializable]
public class TreasureChestPopUp : HeroEquipmentText
{
	public TreasureChest chest;
	public GUITexture triangle;
	public bool lootIsAnUpgrade;
	public TreasureChestPopUp()
	{
	}

	public override bool SetText(string newTitleText, Color newTitleColor, int newStars, string newDescription, GameObject correspondingGameObject, Hero hero)
	{
		lootIsAnUpgrade = base.SetText(newTitleText, newTitleColor, newStars, newDescription, correspondingGameObject, hero);
		Vector2 chestScreenPoint = Camera.main.WorldToScreenPoint(chest.transform.position);
		Vector2 lidTopScreenPoint = Camera.main.WorldToScreenPoint(new Vector2(chest.transform.position.x, chest.lid.bounds.max.y));
		Vector3 position = transform.position;
		// The position is a 0–1 screen fraction. For example, with the chest at x 400, a
		// background 200 wide and a screen 800 wide, the result is (400 − 10 − 100) / 800 =
		// 0.3625.
		transform.position = new Vector3((chestScreenPoint.x - 10 - background.pixelInset.width * 0.5f) / Screen.width, position.y, position.z);
		Vector3 position2 = transform.position;
		// Lifts the popup above the lid top by a fixed 29 pixels plus the background height, so
		// the background and triangle fit in between.
		transform.position = new Vector3(position2.x, (lidTopScreenPoint.y + 10 + 5 + 14 + Mathf.Abs(background.pixelInset.height)) / Screen.height, position2.z);
		Rect pixelInset = triangle.pixelInset;
		// Centres the triangle horizontally on the background; the next step places it just below
		// the background's bottom edge.
		pixelInset.x = background.pixelInset.x + background.pixelInset.width * 0.5f - triangle.pixelInset.width * 0.5f;
		triangle.pixelInset = pixelInset;
		Rect pixelInset3 = triangle.pixelInset;
		pixelInset3.y = background.pixelInset.y - Mathf.Abs(background.pixelInset.height) - triangle.pixelInset.height;
		triangle.pixelInset = pixelInset3;
		gameObject.SetActive(true);
		return lootIsAnUpgrade;
	}

	public virtual void Update()
	{
		gameObject.SetActive(false);
	}

	public override void Main()
	{
	}
}
