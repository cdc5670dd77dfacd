/*
 * Holds two audio sources, named for crits and soul spawns.
 */
using System;
using UnityEngine;

[Serializable]
public class SoundHelper : MonoBehaviour {
	public AudioSource critSound;
	public AudioSource soulSpawnSound;
}
