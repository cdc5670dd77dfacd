/*
 * Shows as many columns as there are heroes: with three heroes, columns 0 to 2 show and the rest
 * hide.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class PlayerColumnManager : MonoBehaviour {
	public List<GameObject> columns = new List<GameObject>();

	public virtual void ShowColumns(Hero hero) {
		int players = hero.ui.gameInfo.heroes.Count;
		for (int i = 0; i < columns.Count; i++) {
			if (columns[i]) columns[i].SetActive(i < players);
		}
	}
}
