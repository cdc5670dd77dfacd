/*
 * Holds three hydra slots and the hero that Init sets them up for.
 */
using UnityEngine;

[System.Serializable]
public class HydraManager : MonoBehaviour {

	public Hydra[] hydras = new Hydra[3];
	public Hero hero;

	public virtual void Init(Hero newHero) {
		hero = newHero;
	}
}
