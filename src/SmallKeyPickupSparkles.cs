/*
 * Registers the sparkle effect with the current level, shows it, and destroys it 1.2 seconds after
 * Init.
 */
using System;
using UnityEngine;

[Serializable]
public class SmallKeyPickupSparkles : MonoBehaviour {

    public virtual void Init(Hero newHero) {
        newHero.levelCreator.AddToCurrentLevel(gameObject);
        gameObject.SetActive(true);
        Invoke("DestroyThis", 1.2f);
    }

    public virtual void DestroyThis() {
        UnityEngine.Object.Destroy(gameObject);
    }
}
