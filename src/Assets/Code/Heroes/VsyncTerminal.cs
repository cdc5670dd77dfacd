using UnityEngine;

// Home-town terminal that switches VSync on or off (PlayerPrefs "EnableVsync", read by the
// interaction prompt in Hero.cs).
[System.Serializable]
public class VsyncTerminal : MonoBehaviour {
	public AudioSource toggleSound;

	public virtual void ToggleVsync() {
		bool enable = PlayerPrefs.GetInt("EnableVsync") != 1;
		PlayerPrefs.SetInt("EnableVsync", enable ? 1 : 0);
		PlayerPrefs.Save();
		Hero hero = Hero.GetHero();
		if (toggleSound) hero.ui.vm.PlaySoundEffect(toggleSound);
		hero.ui.combatLog.AddEntryWithTextures(enable ? "VSync enabled." : "VSync disabled.", hero.ui.combatLog.vsyncTerminalTexture, null, null);
	}
}
