/*
 * Switches its own object off in LateUpdate once massiveGui's object is no longer active.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class MassiveGuiRightPanelCanvasText : MonoBehaviour
{
	public MassiveGui massiveGui;
	
	public virtual void LateUpdate ()
	{
		if (!massiveGui.gameObject.activeSelf) {
			gameObject.SetActive(false);
			return;
		}
	}
	
	public virtual void Main ()
	{
	}
}
