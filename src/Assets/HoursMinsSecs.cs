/*
 * Splits a number of seconds into whole hours, minutes and seconds.
 */
using UnityEngine;

[System.Serializable]
public class HoursMinsSecs {
	public int hours;
	public int mins;
	public int secs;

	public static HoursMinsSecs CreateFromFloat(float seconds) {
		HoursMinsSecs hms = new HoursMinsSecs();
		int totalSecs = Mathf.FloorToInt(seconds);
		if (totalSecs < 0) totalSecs = 0;
		// For example, 3725.9 floors to 3725, giving 1 hour, 125 / 60 = 2 mins and 5 secs;
		// negative input clamps to 0.
		hms.hours = totalSecs / 3600;
		hms.mins = (totalSecs % 3600) / 60;
		hms.secs = totalSecs % 60;
		return hms;
	}
}
