/*
 * On click, flips the mission pause state: it pauses or resumes all audio first, then calls the
 * player, which also sets the time scale.
 */
using UnityEngine;

public class PauseButton : MonoBehaviour 
{
	public MsnSimPlayer MissionSimPlayerRef;
	
	private void OnClick() 
	{
		Debug.Log((MissionSimPlayerRef.MissionPaused) ? "Unpausing." : "Pausing.");

		if (MissionSimPlayerRef.MissionPaused)
		{
			AudioController.UnpauseAll(0.0f);
		}
		else
		{
			AudioController.PauseAll(0.0f);
		}
		MissionSimPlayerRef.PauseUnpauseMission(!MissionSimPlayerRef.MissionPaused);
	}
}
