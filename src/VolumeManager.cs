/*
 * Keeps music and sound-effect levels from 0 to 10, loaded from and saved to PlayerPrefs, and
 * applies them as AudioSource volume of level times 0.1. PlayMusic remembers one current music
 * source so later level changes can adjust, start or stop it.
 */
using System;
using UnityEngine;

[Serializable]
public class VolumeManager : MonoBehaviour {
	public int musicLevel = 10;
	public int sfxLevel = 10;
	public AudioSource currentMusic;

	public virtual void Awake() {
		if (PlayerPrefs.HasKey("MusicVolumeLevel")) musicLevel = PlayerPrefs.GetInt("MusicVolumeLevel");
		if (PlayerPrefs.HasKey("SfxVolumeLevel")) sfxLevel = PlayerPrefs.GetInt("SfxVolumeLevel");
	}

	public virtual void PlaySoundEffect(AudioSource sound) {
		if (!sound || sfxLevel <= 0) return;
		// Level 7 gives volume 0.7; level 0 plays nothing.
		sound.volume = sfxLevel * 0.1f;
		sound.Play();
	}

	public virtual void PlayMusic(AudioSource music) {
		// Stops the previous track only when a different source replaces it, so repeating the same
		// one carries on.
		if (currentMusic && currentMusic != music && currentMusic.isPlaying) currentMusic.Stop();
		currentMusic = music;
		if (!music) return;
		music.volume = musicLevel * 0.1f;
		if (musicLevel > 0 && !music.isPlaying) music.Play();
	}

	public virtual void RaiseMusicLevel() {
		SetMusicLevel(musicLevel + 1);
	}

	public virtual void LowerMusicLevel() {
		SetMusicLevel(musicLevel - 1);
	}

	public virtual void RaiseSfxLevel() {
		sfxLevel = Mathf.Clamp(sfxLevel + 1, 0, 10);
		PlayerPrefs.SetInt("SfxVolumeLevel", sfxLevel);
	}

	public virtual void LowerSfxLevel() {
		sfxLevel = Mathf.Clamp(sfxLevel - 1, 0, 10);
		PlayerPrefs.SetInt("SfxVolumeLevel", sfxLevel);
	}

	void SetMusicLevel(int level) {
		// Clamped, so raising at 10 stays 10 and lowering at 0 stays 0.
		musicLevel = Mathf.Clamp(level, 0, 10);
		PlayerPrefs.SetInt("MusicVolumeLevel", musicLevel);
		if (!currentMusic) return;
		currentMusic.volume = musicLevel * 0.1f;
		if (musicLevel > 0 && !currentMusic.isPlaying) currentMusic.Play();
		else if (musicLevel == 0 && currentMusic.isPlaying) currentMusic.Stop();
	}
}
