/*
 * Sets the create-challenge overlay's game mode to this button's MPGameMode when its toggle
 * becomes checked.
 */
using UnityEngine;

public class MPCreateChallengeGameModeButtonER : WidgetEventReceiver
{
    public MPCreateChallengeOverlay MPCreateChallengeOverlay;
    public UIToggle Toggle;
    public MPGameModeT MPGameMode;

    /*
     ***************************
     *   PUBLIC FUNCTIONS *
     ***************************
     */

    public void OnChange()
    {
        bool selected = Toggle.value;

        // Only a newly checked toggle writes; unchecking leaves the overlay's mode as it was.
        if (selected)
        {
            MPCreateChallengeOverlay.MPGameMode = MPGameMode;
        }
    }
}
