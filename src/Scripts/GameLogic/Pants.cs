/*
 * A Garment subtype with no members of its own.
 */
using System;

[Serializable]
public class Pants : Garment
{
	public Pants()
	{
	}
}
