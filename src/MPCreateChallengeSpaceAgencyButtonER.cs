/*
 * Sets the create-challenge overlay's space agency to this button's SpaceAgency when its toggle
 * becomes checked.
 */
using UnityEngine;

public class MPCreateChallengeSpaceAgencyButtonER : WidgetEventReceiver
{
    public MPCreateChallengeOverlay MPCreateChallengeOverlay;
    public UIToggle Toggle;
    public SpaceAgencyT SpaceAgency;

    /*
     ***************************
     *   PUBLIC FUNCTIONS *
     ***************************
     */

    public void OnChange()
    {
        bool selected = Toggle.value;

        // Only a newly checked toggle writes; unchecking leaves the overlay's agency as it was.
        if (selected)
        {
            MPCreateChallengeOverlay.SpaceAgency = SpaceAgency;
        }
    }
}
