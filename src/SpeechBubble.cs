using UnityEngine;

// A bubble that types its words letter by letter above a talking point.
// Conversation reparents spawnPoint to the talking point; the bubble follows it on screen.
[System.Serializable]
public class SpeechBubble : MonoBehaviour
{
	public GUIText text;
	public GUITexture background;
	public GameObject spawnPoint;
	public string words;
	public bool hurryUp;
	public float letterDelay = 0.03f;

	public virtual void AppendText ()
	{
		if (words == null)
			words = "";
		// If words was replaced and the shown text is no longer its prefix, typing starts again
		// from empty.
		if (text.text == null || !words.StartsWith (text.text))
			text.text = "";
		// Hurrying shows 4 letters every 0.01 s instead of 1 per letterDelay; an 11-letter line
		// then takes 3 steps.
		int letters = hurryUp ? 4 : 1;
		int length = Mathf.Min (text.text.Length + letters, words.Length);
		text.text = words.Substring (0, length);
		FollowSpawnPoint ();
		// Rescheduling stops once the whole string is shown.
		if (length < words.Length)
			Invoke ("AppendText", hurryUp ? 0.01f : letterDelay);
	}

	public virtual void LateUpdate ()
	{
		FollowSpawnPoint ();
	}

	public virtual void FollowSpawnPoint ()
	{
		// Either may be gone (destroyed spawn point, no tagged main camera); skip positioning
		// rather than throw.
		if (!spawnPoint || !Camera.main)
			return;
		Vector3 screenPos = Camera.main.WorldToScreenPoint (spawnPoint.transform.position);
		text.pixelOffset = new Vector2 (screenPos.x, screenPos.y);
		if (background) {
			Rect r = text.GetScreenRect ();
			// The background pads the text rect by 6 px on each side and 4 px above and below.
			background.pixelInset = new Rect (r.x - 6, r.y - 4, r.width + 12, r.height + 8);
		}
	}

	public virtual void OnDestroy ()
	{
		// spawnPoint was moved under the talking point, so it does not go with the bubble
		if (spawnPoint)
			Destroy (spawnPoint);
	}
}
