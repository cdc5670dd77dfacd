/*
 * Fills the scene's root Tooltip text, moves it over its owner and then shows it.
 */
using UnityEngine;

//a text box shown over a thing in the world (the root GUIText object "Tooltip").
[System.Serializable]
public class Tooltip : MonoBehaviour {

	#region Update tooltip text
	public static void UpdateTooltipText (string title, string body, GameObject owner) {
		GameObject tooltipObject = GameObject.Find("/Tooltip");
		if (tooltipObject == null) {
			return;
		}
		GUIText t = tooltipObject.GetComponent(typeof(GUIText)) as GUIText;
		if (t != null) {
			// The title takes the first line, and each U+00B8 character in body becomes a line
			// break.
			t.text = title + "\n" + body.Replace('\u00B8', '\n');
		}
		if (owner != null && Camera.main != null) {
			Vector3 screenPoint = Camera.main.WorldToScreenPoint(owner.transform.position);
			// GUIText positions use 0..1 viewport coordinates, so screen pixels are divided by the
			// screen size.
			tooltipObject.transform.position = new Vector3(screenPoint.x / Screen.width, screenPoint.y / Screen.height, tooltipObject.transform.position.z);
		}
		tooltipObject.SetActive(true);
	}
	#endregion
}
