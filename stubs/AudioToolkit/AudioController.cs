// Replacement for the audio toolkit plug-in: AudioController, which plays named sounds and music as state (nothing is heard).
using System.Collections.Generic;
using UnityEngine;

public static class AudioController
{
	/// <summary>Every sound and music playing now.</summary>
	public static readonly List<AudioObject> playing = new List<AudioObject>();
	/// <summary>The volume of each category that was set (0..1).</summary>
	public static readonly Dictionary<string, float> categoryVolumes = new Dictionary<string, float>();

	static AudioController()
	{
		Engine.onReset += () => { playing.Clear(); categoryVolumes.Clear(); currentMusic = null; };
	}

	/// <summary>The music playing or paused; null when none.</summary>
	public static AudioObject currentMusic { get; private set; }

	/// <summary>Plays the sound for two seconds, after which it ends by itself.</summary>
	public static AudioObject Play(string audioID)
	{
		return Create(audioID, Time.realtimeSinceStartup + 2f);
	}

	/// <summary>Stops the music playing and starts this one, which plays until stopped.</summary>
	public static AudioObject PlayMusic(string audioID)
	{
		StopMusic();
		currentMusic = Create(audioID, -1f);
		return currentMusic;
	}

	public static void PauseMusic()
	{
		if (currentMusic != null) currentMusic.isPaused = true;
	}

	public static void UnpauseMusic()
	{
		if (currentMusic != null) currentMusic.isPaused = false;
	}

	public static void StopMusic()
	{
		if (currentMusic != null) currentMusic.Stop();
		currentMusic = null;
	}

	public static void SetCategoryVolume(string category, float volume)
	{
		categoryVolumes[category] = volume;
	}

	private static AudioObject Create(string audioID, float endTime)
	{
		GameObject go = new GameObject("AudioObject " + audioID);
		Object.DontDestroyOnLoad(go);
		AudioObject audio = go.AddComponent<AudioObject>();
		audio.audioID = audioID;
		audio.subItem = new AudioSubItem(audioID);
		audio.endTime = endTime;
		playing.Add(audio);
		return audio;
	}
}
