/*
 * Reacts to the play toggle changing. Once the mission has started, every change flips pause and
 * audio as the pause button does. Before that, turning the toggle on starts the mission, which the
 * player ignores until loading finishes.
 */
using UnityEngine;

public class PlayButton : MonoBehaviour 
{
	public MsnSimPlayer MissionSimPlayerRef;
	public UIToggle Toggle;

	public void OnChange()
	{
		bool isToggled = Toggle.value;

		if (MissionSimPlayerRef.MissionStarted)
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
		else if (isToggled == true)
		{
			Debug.Log("Play button clicked!");

			MissionSimPlayerRef.StartMission();
		}
	}
}
