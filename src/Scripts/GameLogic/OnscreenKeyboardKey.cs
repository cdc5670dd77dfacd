/*
 * Keeps a key's label and its neighbouring keys in four directions, and starts the key tinted with
 * the keyboard's inactive colour.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class OnscreenKeyboardKey : MonoBehaviour
{
	public Text text;

	public OnscreenKeyboardKey keyAbove;

	public OnscreenKeyboardKey keyBelow;

	public OnscreenKeyboardKey keyLeft;

	public OnscreenKeyboardKey keyRight;

	public OnscreenKeyboardKey()
	{
	}

	public virtual void Start()
	{
		((Image)GetComponent(typeof(Image))).color = OnscreenKeyboard.InactiveKeyColor;
	}
}
