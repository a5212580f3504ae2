using UnityEngine;

/// <summary>
/// Plays the game's sounds and music through the audio toolkit's AudioController. The menu music
/// starts with the game; the level music takes its place in a level, and the menu music starts
/// again when the menu comes back. The volumes start from the saved settings.
/// </summary>
public class SoundManager : Singleton<SoundManager>
{
	private bool isMainMusic;	// The menu music is the music track, playing or paused.

	/// <summary>
	/// Start, not Awake, so DataManager has already loaded or created the saved volumes.
	/// </summary>
	void Start() {
		SetMusicVolume(Singleton<DataManager>.Instance.musicVolume);
		SetSoundVolume(Singleton<DataManager>.Instance.soundVolume);
		PlayMainMusic();
	}

	public AudioObject PlaySFX(string sfxName) {
		return AudioController.Play(sfxName);
	}

	public void PlayButtonSound() {
		PlaySFX(Constants.UI_BUTTON_SFX);
	}

	public void PlayLevelMusic() {
		isMainMusic = false;
		AudioController.PlayMusic(Constants.LEVEL_BG_MUSIC);
	}

	/// <summary>
	/// Leaves the menu music alone.
	/// </summary>
	public void StopLevelMusic() {
		if (!isMainMusic)
			AudioController.StopMusic();
	}

	public void PauseMainMusic() {
		if (isMainMusic)
			AudioController.PauseMusic();
	}

	/// <summary>
	/// Starts the menu music again when a level's music has replaced it.
	/// </summary>
	public void UnPauseMainMusic() {
		if (isMainMusic)
			AudioController.UnpauseMusic();
		else
			PlayMainMusic();
	}

	public void SetMusicVolume(float volume) {
		AudioController.SetCategoryVolume(Constants.GAME_MUSIC_CATEGORY, volume);
	}

	public void SetSoundVolume(float volume) {
		AudioController.SetCategoryVolume(Constants.WEAPONS_SFX_CATEGORY, volume);
		AudioController.SetCategoryVolume(Constants.PARTICLES_SFX_CATEGORY, volume);
		AudioController.SetCategoryVolume(Constants.ALIENS_SFX_CATEGORY, volume);
		AudioController.SetCategoryVolume(Constants.UI_SFX_CATEGORY, volume);
	}

	void PlayMainMusic() {
		isMainMusic = true;
		AudioController.PlayMusic(Constants.MAIN_MUSIC);
	}
}
