using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class PixelKittenBasket : MonoBehaviour {

	public Hero hero;
	public List<GameObject> kittens = new List<GameObject>();
	public AudioSource sacrificeSound;

	public virtual void Init(Hero newHero) {
		hero = newHero;
	}

	// No challenge active (Zen): each kitten given up grants +10 max health.
	public virtual void SacrificeAKitten() {
		// Nothing changes when no kitten is left.
		if (!RemoveAKitten()) return;
		hero.kittensSacrificed++;
		hero.maxHealth += 10;
		// Also refills health to the new maximum.
		hero.health = hero.maxHealth;
		if (sacrificeSound) hero.ui.vm.PlaySoundEffect(sacrificeSound);
	}

	// A resumed game: the kittens already given up are gone (LevelCreator restores the health).
	public virtual void DestroyKittensFromResumingGame(int amount) {
		// Stops early once the kittens run out.
		for (int i = 0; i < amount; i++) {
			if (!RemoveAKitten()) return;
		}
	}

	/// <summary>
	/// Drops already destroyed entries from the end, then destroys the last kitten. Returns false
	/// when none remain.
	/// </summary>
	bool RemoveAKitten() {
		while (kittens.Count > 0 && !kittens[kittens.Count - 1]) kittens.RemoveAt(kittens.Count - 1);
		if (kittens.Count == 0) return false;
		Destroy(kittens[kittens.Count - 1]);
		kittens.RemoveAt(kittens.Count - 1);
		return true;
	}
}
