/*
 * Declares an empty component type, with no data and no behaviour.
 */
using System;
using UnityEngine;

[Serializable]
public class HeroDrippingHydraVomit : MonoBehaviour {
}
