/*
 * A short-lived sparkle effect: Init adds it to the current level, shows it and destroys it 1.2 s
 * later.
 */
using UnityEngine;

[System.Serializable]
public class CoinPickupSparkles : MonoBehaviour {

	public virtual void Init (Hero newHero) {
		newHero.levelCreator.AddToCurrentLevel(gameObject);
		gameObject.SetActive(true);
		Invoke("DestroyThis", 1.2f);
	}

	public virtual void DestroyThis () {
		Destroy(gameObject);
	}
}
