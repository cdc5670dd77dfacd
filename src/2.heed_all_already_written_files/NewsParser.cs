using UnityEngine;

// Fetches the "Tips & Tricks" news from the web server (newsUrl, set by the scene) and lists it in the
// menu's Tips & Tricks category (MassiveGui.newsCat), counting the unread ones.
[System.Serializable]
public class NewsParser : MonoBehaviour {
	public Hero hero;
	public string newsUrl = "";
	public WWW www;

	public virtual void Init(Hero newHero) {
		hero = newHero;
		if (!string.IsNullOrEmpty(newsUrl)) www = new WWW(newsUrl);
	}

	public virtual void Update() {
		if (www == null || !www.isDone) return;
		bool received = string.IsNullOrEmpty(www.error);
		www = null;
		if (received) throw new System.NotImplementedException("NewsParser: turning the fetched news into Tips & Tricks items is the news job's work");
	}
}
