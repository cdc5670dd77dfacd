using System;
using UnityEngine;

/// <summary>
/// Destroy takes effect at the end of the current frame, not immediately.
/// </summary>
[Serializable]
public class SelfDestructor : MonoBehaviour {

    public virtual void SelfDestruct() {
        UnityEngine.Object.Destroy(gameObject);
    }

    public new virtual void OnDisable() { // so the object doesn't remain in memory (as disabled)
        SelfDestruct();
    }
}
