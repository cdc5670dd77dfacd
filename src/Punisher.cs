/*
 * Builds one disabled punishment per entry of Punishments.descriptions and lists each as a toggle
 * item in its own menu category. It keeps the item texts, the breadcrumb count and the NPC's lines
 * in step with how many are enabled. The Update methods only read isEnabled, so a toggle shows
 * only once they are called again.
 */
using UnityEngine;
using System.Collections.Generic;

// The home NPC whose menu lets the player switch punishments on and off.
[System.Serializable]
public class Punisher : NPC {

	public Hero hero;
	public List<Punishment> punishments = new List<Punishment>();
	/// <summary>
	/// Init replaces this with an empty set, so running Init again drops any earlier active
	/// punishments.
	/// </summary>
	public Punishments finalPunishments = new Punishments();
	public MassiveGuiCategory punishmentsCat;
	public string deactivatedColor = "#7f7f7f";

	public virtual void Init(Hero newHero) {
		hero = newHero;
		conversation.hero = hero;
		// Clearing first keeps a second Init from doubling the list, though each run makes a new
		// category.
		punishments.Clear();
		finalPunishments = new Punishments();
		foreach (string description in Punishments.descriptions) {
			Punishment punishment = new Punishment();
			punishment.description = description;
			punishments.Add(punishment);
		}
		punishmentsCat = hero.ui.massiveGui.CreateCategory("Punishments", "Punishments");
		foreach (Punishment punishment in punishments) {
			// Items start grey because every new Punishment starts disabled.
			MassiveGuiPanelItem item = hero.ui.massiveGui.leftPanel.CreateItem(punishment.description, deactivatedColor, "Activate this punishment for a greater challenge.", null, punishmentsCat, null);
			item.action = MassiveGuiPanelItemAction.TogglePunishment;
			item.punishment = punishment;
			item.actionText = "Toggle punishment";
			item.mobileActionText = "Toggle Punishment";
		}
		UpdateBreadcrumb();
		UpdateConversation();
	}

	public virtual void UpdatePunishmentItems() {
		foreach (MassiveGuiPanelItem item in punishmentsCat.items) {
			if (item.punishment == null) continue;
			// Enabled ones get a green tick and white text, as in "✓ No merchants"; disabled ones
			// stay plain grey.
			string text = (!item.punishment.isEnabled) ? "" : "<color=#05cb00>✓</color> ";
			item.SetText(text + item.punishment.description, (!item.punishment.isEnabled) ? deactivatedColor : "#ffffff");
		}
	}

	public virtual void UpdateBreadcrumb() {
		// With 2 enabled this reads "Punishments (2 / 14)" for the 14 descriptions.
		punishmentsCat.breadcrumbName = "Punishments (" + EnabledCount() + " / " + punishments.Count + ")";
	}

	public virtual void UpdateConversation() {
		// The lines are rebuilt from scratch so old counts don't pile up.
		conversation.sentences.Clear();
		int enabledCount = EnabledCount();
		if (enabledCount == 0) {
			conversation.sentences.Add(CreateSentence(5, "Seek a greater challenge?  Choose your punishments."));
		}
		else {
			conversation.sentences.Add(CreateSentence(5, "You bear " + enabledCount + " of " + punishments.Count + " punishments."));
			conversation.sentences.Add(CreateSentence(3, "Care to change them?"));
		}
	}

	int EnabledCount() {
		int enabledCount = 0;
		foreach (Punishment punishment in punishments) {
			if (punishment.isEnabled) enabledCount++;
		}
		return enabledCount;
	}
}
