using UnityEngine;

// The "Investigate" spot by Mr Bigguns in the kidnapping boss room (tag "MrBigguns"):
// interacting starts the GoGetLaxativeFromTownCC cutscene once.
[System.Serializable]
public class GoGetLaxativeFromTownCCTrigger : MonoBehaviour {
	public CutsceneController cutsceneController;

	public virtual void Engage(Hero hero) {
		if (cutsceneController.isRunning) return;
		Collider2D trigger = (Collider2D)GetComponent(typeof(Collider2D));
		if (trigger) trigger.enabled = false;
		cutsceneController.StartScene(hero);
	}
}
