/*
 * An empty MonoBehaviour with no fields and no behaviour in any method.
 */
using System;
using UnityEngine;

[Serializable]
public class VisionTest : MonoBehaviour
{
	public VisionTest()
	{
	}

	public virtual void Main()
	{
	}
}
