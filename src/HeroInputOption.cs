/*
 * Holds one input binding as a keyboard key plus a gamepad button string, and turns it into the
 * label to show for a hero's current input type. GetDisplayName picks the key name for keyboard
 * players or the trimmed gamepad string otherwise, then renames a few entries.
 */
using UnityEngine;

[System.Serializable]
public class HeroInputOption {

	public KeyCode keyboardKeyCode;
	public string gamepadButtonString;
	
	public virtual string GetDisplayName(Hero hero){
		// Player numbers start at 1, so player 1 reads index 0.
		LocalCoopSetupInputType inputType = hero.ui.gameInfo.playerInputTypes[hero.player.number - 1];
		string displayName = null;
		
		if(inputType == LocalCoopSetupInputType.Keyboard){
			displayName = keyboardKeyCode.ToString();
		}
		else{
			// The first three characters of the gamepad string are dropped before matching; a
			// string shorter than three is kept as it is.
			displayName = gamepadButtonString;
			if(displayName.Length >= 3){
				displayName = displayName.Substring(3);
			}
		}
		
		// Combined labels are split by type: Xbox gets the first half, and any other non-keyboard
		// type gets the second. For example, "A / Cross" becomes "Cross" for PlayStation. Unity's
		// BackQuote key shows as Tilde, and names not listed pass through unchanged.
		switch(displayName){
            case "BackQuote":
                displayName = "Tilde";
                break;
            case "Back / Select":
                displayName = (inputType == LocalCoopSetupInputType.Xbox) ? "Back" : "Select";
                break;
            case "A / Cross":
                displayName = (inputType == LocalCoopSetupInputType.Xbox) ? "A" : "Cross";
                break;
            case "B / Circle":
                displayName = (inputType == LocalCoopSetupInputType.Xbox) ? "B" : "Circle";
                break;
            case "X / Square":
                displayName = (inputType == LocalCoopSetupInputType.Xbox) ? "X" : "Square";
                break;
            case "Y / Triangle":
                displayName = (inputType == LocalCoopSetupInputType.Xbox) ? "Y" : "Triangle";
                break;
            case "Left Bumper / L1":
                displayName = (inputType == LocalCoopSetupInputType.Xbox) ? "Left Bumper" : "L1";
                break;
            case "Left Trigger / L2":
                displayName = (inputType == LocalCoopSetupInputType.Xbox) ? "Left Trigger" : "L2";
                break;
            case "Left Trigger Axis":
                displayName = (inputType == LocalCoopSetupInputType.Xbox) ? "Left Trigger" : "L2";
                break;
            case "Right Bumper / R1":
                displayName = (inputType == LocalCoopSetupInputType.Xbox) ? "Right Bumper" : "R1";
                break;
            case "Right Trigger / R2":
                displayName = (inputType == LocalCoopSetupInputType.Xbox) ? "Right Trigger" : "R2";
                break;
            case "Right Trigger Axis":
                displayName = (inputType == LocalCoopSetupInputType.Xbox) ? "Right Trigger" : "R2";
                break;
		}
		return displayName;
	}
}
