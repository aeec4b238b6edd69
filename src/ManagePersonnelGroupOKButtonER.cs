/*
 * OK button of the group management overlay: when the salary adjustment percentage is non-zero, it
 * applies it with the morale adjustment to that overlay's employee group, then closes the topmost
 * overlay.
 */
using UnityEngine;

public class ManagePersonnelGroupOKButtonER : WidgetEventReceiver
{
    public ManagePersonnelGroupOverlay ManagePersonnelGroupOverlayScriptRef;

    private void OnClick()
    {
        // A zero percentage skips the call entirely, so the morale adjustment is not applied
        // either.
        if (ManagePersonnelGroupOverlayScriptRef.SalariesAdjustmentPercentage != 0)
        {
            GamePlayerScriptRef.Player.ApplySalariesAdjustmentToPersonnelGroup(ManagePersonnelGroupOverlayScriptRef.EmployeeType, ManagePersonnelGroupOverlayScriptRef.SalariesAdjustmentPercentage, ManagePersonnelGroupOverlayScriptRef.MoraleAdjustment);
        }

        SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
    }
}
