using System;

// One rule the player may choose at the Punisher; an item of the Punisher's menu toggles it.
[Serializable]
public class Punishment {

	public string description;
	/// <summary>
	/// Read by Punisher to draw the check mark and to count enabled punishments.
	/// </summary>
	public bool isEnabled;
}
