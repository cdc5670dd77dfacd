using System;
using UnityEngine;

// Marks an object that is reused through the pool manager instead of being destroyed.
[Serializable]
public class PooledObject : MonoBehaviour {

    // Hands the object back to its pool: an inactive object is free to be handed out again.
    public virtual void AddToPool() {
        // Only the active flag changes here, so components keep their state for the next use.
        gameObject.SetActive(false);
    }
}
