// Replacement for the audio toolkit plug-in: AudioObject, one playing sound kept as state (nothing is heard).
using UnityEngine;

/// <summary>The sound item an AudioObject plays.</summary>
public class AudioSubItem
{
	public readonly string audioID;

	public AudioSubItem(string audioID)
	{
		this.audioID = audioID;
	}
}

public class AudioObject : MonoBehaviour
{
	/// <summary>The item playing; null once the sound has ended or been stopped.</summary>
	public AudioSubItem subItem;
	public string audioID;
	public bool isPaused;
	/// <summary>Realtime at which the sound ends by itself; negative for sounds that play until stopped.</summary>
	public float endTime = -1f;

	public bool IsPlaying()
	{
		return subItem != null && !isPaused;
	}

	/// <summary>Ends the sound and destroys its object.</summary>
	public void Stop()
	{
		if (subItem == null)
			return;
		subItem = null;
		Destroy(gameObject);
	}

	void Update()
	{
		if (endTime >= 0f && Time.realtimeSinceStartup >= endTime)
			Stop();
	}

	void OnDestroy()
	{
		subItem = null;
		AudioController.playing.Remove(this);
	}
}
