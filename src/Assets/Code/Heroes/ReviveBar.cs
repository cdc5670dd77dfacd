/*
 * An empty MonoBehaviour with no fields and no behaviour.
 */
using System;
using UnityEngine;

[Serializable]
public class ReviveBar : MonoBehaviour {
}
