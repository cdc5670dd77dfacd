/*
 * Keeps the outfits, hats and shields acquired so far: AcquireEquipment looks up each component
 * type on the object and files what it finds.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class EquipmentManager
{
	public List<Outfit> outfits = new List<Outfit>();
	public List<Hat> hats = new List<Hat>();
	public List<Shield> shields = new List<Shield>();

	public virtual void AcquireEquipment(GameObject equipment)
	{
		Outfit outfit = equipment.GetComponent(typeof(Outfit)) as Outfit;
		Hat hat = equipment.GetComponent(typeof(Hat)) as Hat;
		Shield shield = equipment.GetComponent(typeof(Shield)) as Shield;
		// A component already listed is not added twice, and an object carrying both a Hat and a
		// Shield lands in both lists.
		if (outfit && !outfits.Contains(outfit)) outfits.Add(outfit);
		if (hat && !hats.Contains(hat)) hats.Add(hat);
		if (shield && !shields.Contains(shield)) shields.Add(shield);
	}
}
