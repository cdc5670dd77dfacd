/*
 * A MonoBehaviour type holding no data and no methods.
 */
using System;
using UnityEngine;

[Serializable]
public class HeroBuffs : MonoBehaviour {
}
