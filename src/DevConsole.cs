/*
 * Holds the developer console's open flag, cheat text and monster-spawn settings.
 */
using System;
using UnityEngine;

[Serializable]
public class DevConsole : MonoBehaviour {
	public GUIText cheatLines;
	public bool isOpen;
	public int monstersToSpawn;
	public bool tankyMonsters;
	public bool forceElites;

	public virtual bool IsOpen() {
		return isOpen;
	}
}
