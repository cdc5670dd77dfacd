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
		Vector2 vector = Camera.main.WorldToScreenPoint(chest.transform.position);
		Vector2 vector2 = Camera.main.WorldToScreenPoint(new Vector2(chest.transform.position.x, chest.lid.bounds.max.y));
		float num = (vector.x - 10 - background.pixelInset.width * 0.5f) / Screen.width;
		Vector3 position = transform.position;
		transform.position = new Vector3(num, position.y, position.z);
		float num2 = (vector2.y + 10 + 5 + 14 + Mathf.Abs(background.pixelInset.height)) / Screen.height;
		Vector3 position2 = transform.position;
		transform.position = new Vector3(position2.x, num2, position2.z);
		float num3 = background.pixelInset.x + background.pixelInset.width * 0.5f - triangle.pixelInset.width * 0.5f;
		Rect pixelInset = triangle.pixelInset;
		pixelInset.x = num3;
		triangle.pixelInset = pixelInset;
		float num5 = background.pixelInset.y - Mathf.Abs(background.pixelInset.height) - triangle.pixelInset.height;
		Rect pixelInset3 = triangle.pixelInset;
		pixelInset3.y = num5;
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
