using UnityEngine;

// The "Generating new dungeon..." message shown while the scene reloads.
[System.Serializable]
public class GeneratingNewDungeon : MonoBehaviour {

	public static void ShowText() {
		GameObject textObject = new GameObject("GeneratingNewDungeon", typeof(GUIText));
		textObject.transform.position = new Vector3(0.5f, 0.5f, 0);
		GUIText text = textObject.GetComponent(typeof(GUIText)) as GUIText;
		text.anchor = TextAnchor.MiddleCenter;
		text.text = "Generating new dungeon...";
	}
}
