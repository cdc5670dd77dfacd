/*
 * Holds the list of player HUDs and has no behaviour of its own.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class PlayerHudManager : MonoBehaviour {
	public List<PlayerHud> huds = new List<PlayerHud>();
}
