using UnityEngine;

// Home-town NPC beside the gamepad-setup stand (ControllerSetup): small talk, or the set-up talk.
[System.Serializable]
public class LilWizard : NPC {

	public virtual void PrepForSmallTalk() {
		// Clearing the setup link and the custom ending makes this an ordinary chat.
		conversation.controllerSetup = null;
		conversation.ending = null;
		conversation.sentences.Clear();
		conversation.sentences.Add(CreateSentence(4, "Does your gamepad not work properly?"));
		conversation.sentences.Add(CreateSentence(6, "Use the stand beside me and I'll teach it some manners."));
		conversation.isImportant = false;
		conversation.CheckForImportance();
	}

	public virtual void PrepForControllerSetup(ControllerSetup cs) {
		// Ends any bubble still open before its lines are replaced.
		if (conversation.currentSpeechBubble) conversation.EndImmediately();
		// input can't skip these lines while the buttons are being set up
		conversation.controllerSetup = cs;
		conversation.ending = conversation.GetComponent(typeof(SaveControllerButtons)) as SaveControllerButtons;
		((SaveControllerButtons)conversation.ending).controllerSetup = cs;
		conversation.sentences.Clear();
		// Restarting at 0 makes Advance show the first button's line.
		conversation.nextSentence = 0;
		// one line per button; the setup advances it when the button is pressed
		foreach (ControllerSetupButton button in cs.buttons)
			conversation.sentences.Add(CreateSentence(2, "Press " + button.displayName + "."));
		conversation.isImportant = false;
		conversation.CheckForImportance();
		conversation.Advance();
	}
}
