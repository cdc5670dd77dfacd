using UnityEngine;
using System;
using Holoville.HOTween;

[Serializable]
public class LevelCreatorPassage : MonoBehaviour
{
	/// <summary>
	/// Unity serializes these public fields, so each instance's values come from the Inspector or
	/// other scripts; the class itself holds no logic.
	/// </summary>
	public LevelCreatorPassageSide side;
	public LevelCreatorRoom nextRoom;
	public LevelCreatorPassage sisterPassage;
	public GameObject nextLevelContainer;
	public bool createSisterPassageFromPreviousRoom;
	public bool startLocked;
	public Vector2 heroSpawnVector;
	public PassageFadeToBlack fadeToBlack;
	public bool createElevator;
	
	/// <summary>
	/// Empty and virtual, so subclasses may override it.
	/// </summary>
	public virtual void  Main (){}
	}
