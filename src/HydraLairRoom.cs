/*
 * Serializable data holder that extends LevelCreatorRoom with twelve GameObject prefab fields for
 * a hydra lair room; the class adds no logic of its own, so any spawning happens in code that
 * reads these fields.
 */
using System;
using UnityEngine;

[Serializable]
public class HydraLairRoom : LevelCreatorRoom
{
    public GameObject grimeContainerPrefab;
    public GameObject grimeOnBlocksPrefab;
    public GameObject managerPrefab;
    public GameObject splashCreatorPrefab;
    public GameObject waterBubblesPrefab;
    public GameObject waterContainerPrefab;
    public GameObject waterSurfacePoppingPrefab;
    public GameObject fadeToBlackPrefab;
    public GameObject waterGlowPrefab;
    public GameObject hydraPrefab;
    public GameObject waterDamageTriggerPrefab;
    public GameObject wallBlockPrefab;
    
    public HydraLairRoom()
    {
    }
}
