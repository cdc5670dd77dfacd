using UnityEngine;

/// <summary>
/// A plain serializable class, not a component; one combat log line.
/// </summary>
[System.Serializable]
public class CombatLogEvent {
	public string description;
	public float time;
	public Texture texture1;
	public Texture texture2;
	public Texture texture3;

	// lets SpikedClub merge repeated hits on one victim into a single line
	public string weaponName;
	public string victimName;
	public int damageDealt;
}
