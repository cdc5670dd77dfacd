/*
 * Groups serialized references to a UI box, its text and button image, and a corner text.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class NewCanvas : MonoBehaviour {
	public GameObject singleplayerInteractionBox;
	public Text singleplayerInteractionText;
	public Image singleplayerInteractionButtonImage;
	public Text roomCornerInfoText;
}
