/*
 * Holds the spawn and throw sounds for a laxative; defines no behaviour.
 */
using System;
using UnityEngine;

[Serializable]
public class Laxative : MonoBehaviour
{
    public AudioSource spawnSound;
    public AudioSource throwSound;
    
    public Laxative()
    {
    }

    public virtual void Main()
    {
    }
}
