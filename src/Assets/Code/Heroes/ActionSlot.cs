/*
 * A MonoBehaviour with no members of its own, marked serializable.
 */
using System;
using UnityEngine;

[Serializable]
public class ActionSlot : MonoBehaviour {
}
