/*
 * A Garment that adds a separate sleeve sprite.
 */
using System;
using UnityEngine;

[Serializable]
public class Outfit : Garment
{
	public Sprite sleeve;

	public Outfit()
	{
	}
}
