/*
 * Holds a level number and a hero starting health; Main does nothing.
 */
using UnityEngine;
using System;
using Holoville.HOTween;

[Serializable]
public class LevelModifier : MonoBehaviour
{
	public int levelNumber;
	public int heroStartingHealth;
	
	public virtual void  Main (){}
	}
