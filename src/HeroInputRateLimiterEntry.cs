/*
 * Records an action together with the game time it was made, so that HeroInputRateLimiter can
 * expire it. CreateEntry returns a new entry and leaves this one unchanged.
 */
using UnityEngine;

[System.Serializable]
public class HeroInputRateLimiterEntry {
	public float timeAdded;
	public MimAction mimAction;

	public HeroInputRateLimiterEntry() {}
	
	public virtual HeroInputRateLimiterEntry CreateEntry(MimAction newMimAction){
		HeroInputRateLimiterEntry entry = new HeroInputRateLimiterEntry();
		entry.timeAdded = Time.time;
		entry.mimAction = newMimAction;
		return entry;
	}
}
