using System;
using UnityEngine;

// The burst of light on a hero whose souls have just levelled them up; parented to the hero by Soul.
[Serializable]
public class SoulLevelUpExplosion : MonoBehaviour {

    public virtual void Init(Hero newHero) { // the Soul has already parented it to newHero
        transform.localPosition = Vector3.zero;
        gameObject.SetActive(true);
        // Removed after 2 seconds; the string must match the DestroyThis method name.
        Invoke("DestroyThis", 2.0f);
    }

    public virtual void DestroyThis() {
        UnityEngine.Object.Destroy(gameObject);
    }
}
