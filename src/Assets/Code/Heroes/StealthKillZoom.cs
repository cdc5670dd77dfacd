/*
 * A plain serializable class that only records whether the last Zoom call asked to zoom in.
 */
using System;

[Serializable]
public class StealthKillZoom
{
	public bool zoomingIn;

	public virtual void Zoom(bool zoomIn)
	{
		zoomingIn = zoomIn;
	}
}
