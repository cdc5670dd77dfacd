using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Vibrator : MonoBehaviour
{
	public Hero hero;
	public List<Vector2> vibrations;
	public float minIntensity;

	public Vibrator()
	{
		vibrations = new List<Vector2>();
	}

	public virtual void AddVibration(float intensity, float duration)
	{
		int num = hero.ui.gameInfo.heroes.IndexOf(hero);
		if (hero.inputDevice != null && PlayerPrefs.GetInt("Hero" + num + "_AllowVibration") == 1)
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
				float num = 0;
				int num2 = -10;
				int num3 = 0;
				foreach (Vector2 vector in vibrations)
				{
					if (!(vector.y > Time.time))
					{
						num2 = num3;
					}
					else
					{
						num += vector.x;
					}
					num3++;
				}
				if (num2 >= 0)
				{
					vibrations.RemoveAt(num2);
				}
				hero.inputDevice.Vibrate(num);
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
