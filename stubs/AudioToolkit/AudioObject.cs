// Stands in for the audio toolkit's AudioObject: one playing sound, on its own object (its
// AudioSource is added on first use of `audio`). Nothing is heard; it plays until stopped.
using UnityEngine;

public class AudioObject : MonoBehaviour
{
	public string audioID;
	public AudioCategory category;
	// The volume it was started with, without the category's volume.
	public float volume;

	private bool _paused;
	private bool _stopped;

	/// <summary>
	/// The volume heard: its own volume times its category's current volume.
	/// </summary>
	public float volumeTotal
	{
		get { return volume * category.Volume; }
	}

	public bool IsPlaying()
	{
		return !_stopped && !_paused;
	}

	public bool IsPaused()
	{
		return !_stopped && _paused;
	}

	public void Pause()
	{
		_paused = true;
	}

	public void Unpause()
	{
		_paused = false;
	}

	public void Stop()
	{
		_stopped = true;
		Destroy(gameObject);
	}
}
