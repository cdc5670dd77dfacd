using UnityEngine;

[System.Serializable]
public class CutsceneController : MonoBehaviour {

	public bool isRunning;
	public Hero hero;

	public virtual void StartScene(Hero newHero) {
		hero = newHero;
		isRunning = true;
	}
}
