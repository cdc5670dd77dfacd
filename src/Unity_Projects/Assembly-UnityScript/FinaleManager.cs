using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class FinaleManager : MonoBehaviour {

	public Hero hero;
	public List<Vector2> monsterSpawnPoints = new List<Vector2>();
}
