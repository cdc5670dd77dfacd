/*
 * An empty MonoBehaviour with no fields and no behaviour.
 */
using UnityEngine;

[System.Serializable]
public class CreatureHealthBar : MonoBehaviour {
}
