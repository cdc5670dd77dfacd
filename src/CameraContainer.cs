/*
 * Each frame moves the container to the average x and y of the living heroes, keeping its own z.
 */
using System;
using UnityEngine;

[Serializable]
public class CameraContainer : MonoBehaviour {
	public StealthKillZoom stealthKillZoom=new StealthKillZoom();

	public virtual void Update() {
		MyUI ui=MyUI.GetUI();
		if (!ui || ui.gameInfo.heroes.Count==0) return;
		Vector3 sum=Vector3.zero;
		int count=0;
		foreach (Hero hero in ui.gameInfo.heroes) {
			if (!hero || !hero.isAlive) continue;
			sum+=hero.transform.position;
			count++;
		}
		// With no living hero the container stays where it was.
		if (count==0) return;
		transform.position=new Vector3(sum.x/count,sum.y/count,transform.position.z);
	}
}
