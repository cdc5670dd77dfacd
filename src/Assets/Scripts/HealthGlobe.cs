using UnityEngine;

//a pooled pickup that restores health; the combat log colours its name with fontColor.
[System.Serializable]
public class HealthGlobe : Heart {
	public new static string fontColor = "#e23d3d";
}
