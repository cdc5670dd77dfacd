/*
 * Declares a serializable component with no members or behaviour.
 */
using System;
using UnityEngine;

[Serializable]
public class KeybindHelper : MonoBehaviour {
}
