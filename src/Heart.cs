using System;
using UnityEngine;

[Serializable]
public class Heart : MonoBehaviour {
	[NonSerialized]
	public static string fontColor = "#de4d50";
	[NonSerialized]
	public static string healingFontColor = "#24ec2e";
}
