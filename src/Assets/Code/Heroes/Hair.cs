/*
 * A Garment subtype that adds no members.
 */
using System;
using UnityEngine;

[Serializable]
public class Hair : Garment {
}
