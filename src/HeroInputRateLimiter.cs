/*
 * Keeps a list of recent input entries and drops each one once more than 0.1 seconds have passed
 * since its timeAdded.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class HeroInputRateLimiter : MonoBehaviour {
	public List<HeroInputRateLimiterEntry> entries;
	
	public HeroInputRateLimiter(){
		entries = new List<HeroInputRateLimiterEntry>();
	}
	
	public virtual void Update () {
		bool somethingRemoved = true;
		// Removes one expired entry per pass and then rescans, because the list can't be changed
		// while foreach walks it; it stops when a pass finds none.
		while(somethingRemoved){
			somethingRemoved = false;
			HeroInputRateLimiterEntry entryToRemove = null;
			foreach(HeroInputRateLimiterEntry entry in entries){
				if(entry.timeAdded + 0.1f < Time.time){
					entryToRemove = entry;
					somethingRemoved = true;
					break;
				}
			}
			if(entryToRemove != null){
				entries.Remove(entryToRemove);
			}
		}
	}
}
