using UnityEngine;

// Knows this build's version and asks the web server (latestVersionUrl, set by the scene) for the latest one.
[System.Serializable]
public class VersionChecker : MonoBehaviour {

	public int thisVersion;
	public string subPoint = "";
	public string dateText = "";
	// -1 until the latest version is known
	public int latestVersion = -1;
	public string latestVersionUrl;
	public WWW www;

	public virtual void Start() {
		if (!string.IsNullOrEmpty(latestVersionUrl)) www = new WWW(latestVersionUrl);
	}

	public virtual void Update() {
		if (www == null || !www.isDone) return;
		int version;
		if (string.IsNullOrEmpty(www.error) && int.TryParse(www.text.Trim(), out version)) latestVersion = version;
		www = null;
	}
}
