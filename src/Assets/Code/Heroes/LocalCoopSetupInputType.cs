/*
 * Three input families, valued 0 to 2 in declaration order.
 */
using System;

[Serializable]
public enum LocalCoopSetupInputType
{
	Keyboard,
	Xbox,
	PlayStation,
}
