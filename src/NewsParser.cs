using UnityEngine;

// Fetches the "Tips & Tricks" news from the web server (newsUrl, set by the scene) and lists it in the
// menu's Tips & Tricks category (MassiveGui.newsCat), counting the unread ones. The news is a list of
// tips, each a line "# <id> <title>" followed by its text; a tip is read once the menu has shown it.
[System.Serializable]
public class NewsParser : MonoBehaviour {
	public Hero hero;
	public string newsUrl = "";
	public WWW www;

	public virtual void Init(Hero newHero) {
		hero = newHero;
		// With no URL no request is made, and the category stays as the scene built it.
		if (!string.IsNullOrEmpty(newsUrl)) www = new WWW(newsUrl);
	}

	public virtual void Update() {
		MassiveGui mg = hero.ui.massiveGui;
		// A failed request is dropped without tips. Only a new Init starts another one.
		if (www != null && www.isDone) {
			if (string.IsNullOrEmpty(www.error)) AddTips(mg, www.text);
			www = null;
		}
		MassiveGuiPanelItem shown = mg.currentCategory.selectedItem;
		// The HasKey check saves the read mark once, not every frame.
		if (mg.gameObject.activeSelf && mg.currentCategory == mg.newsCat && shown && !PlayerPrefs.HasKey("NewsUpdate_" + shown.newsUpdateId)) {
			PlayerPrefs.SetInt("NewsUpdate_" + shown.newsUpdateId, 1);
			PlayerPrefs.Save();
			mg.UpdateUnreadNewsCount();
		}
	}

	public virtual void AddTips(MassiveGui mg, string news) {
		MassiveGuiPanelItem tip = null;
		foreach (string line in news.Replace("\r", "").Split('\n')) {
			if (line.StartsWith("# ")) {
				// Splits at the first space only: "# 7 Jump twice" gives id "7" and title "Jump
				// twice". Without a space the id also serves as the title.
				string[] idAndTitle = line.Substring(2).Split(new char[] { ' ' }, 2);
				tip = mg.leftPanel.CreateItem(idAndTitle.Length > 1 ? idAndTitle[1] : idAndTitle[0], "#ffffff", "", null, mg.newsCat, null);
				tip.newsUpdateId = idAndTitle[0];
			}
			else if (tip) tip.detailText = (tip.detailText + "\n" + line).Trim();
		}
		mg.UpdateUnreadNewsCount();
	}
}
