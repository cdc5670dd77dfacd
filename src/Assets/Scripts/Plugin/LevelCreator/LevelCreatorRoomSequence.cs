/*
 * Holds a list of LevelCreatorRoom components; its Main method does nothing.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Holoville.HOTween;

[Serializable]
public class LevelCreatorRoomSequence : MonoBehaviour
{
	public List<LevelCreatorRoom> rooms = new List<LevelCreatorRoom>();
	
	public virtual void  Main (){}
	}
