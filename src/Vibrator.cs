/*
 * Drives controller rumble for one hero. AddVibration queues an intensity with its expiry time,
 * and Update sums the entries that are still active and sends the total to the device each frame.
 * Rumble stops when time is paused or the application quits.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Vibrator : MonoBehaviour
{
	public Hero hero;
	/// <summary>
	/// In each entry, x is the intensity and y the Time.time at which it expires.
	/// </summary>
	public List<Vector2> vibrations;
	public float minIntensity;

	public Vibrator()
	{
		vibrations = new List<Vector2>();
	}

	public virtual void AddVibration(float intensity, float duration)
	{
		int heroIndex = hero.ui.gameInfo.heroes.IndexOf(hero);
		// Opt-in is stored per hero slot; for example, the second hero reads
		// "Hero1_AllowVibration".
		if (hero.inputDevice != null && PlayerPrefs.GetInt("Hero" + heroIndex + "_AllowVibration") == 1)
		{
			vibrations.Add(new Vector2(Mathf.Max(minIntensity, intensity), Time.time + duration));
		}
	}

	public virtual void Update()
	{
		if (hero.inputDevice != null)
		{
			if (!(Time.timeScale > 0))
			{
				hero.inputDevice.Vibrate(0f);
			}
			else
			{
				float totalIntensity = 0;
				int expiredIndex = -10;
				int index = 0;
				foreach (Vector2 vibration in vibrations)
				{
					// Only the last expired index found is removed per frame. Other expired
					// entries are removed on later frames and add nothing to the total in the
					// meantime.
					if (!(vibration.y > Time.time))
					{
						expiredIndex = index;
					}
					else
					{
						totalIntensity += vibration.x;
					}
					index++;
				}
				if (expiredIndex >= 0)
				{
					vibrations.RemoveAt(expiredIndex);
				}
				hero.inputDevice.Vibrate(totalIntensity);
			}
		}
	}

	public virtual void OnApplicationQuit()
	{
		if (hero.inputDevice != null)
		{
			hero.inputDevice.Vibrate(0f);
		}
	}

	public virtual void Main()
	{
	}
}
