/*
 * An empty MonoBehaviour: only the type exists, with no behaviour.
 */
using System;
using UnityEngine;

[Serializable]
public class HeartBar : MonoBehaviour {
}
