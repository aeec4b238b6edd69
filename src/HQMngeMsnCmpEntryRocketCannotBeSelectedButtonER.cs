/*
 * When a rocket cannot carry a mission's payload, clicking this button shows an information popup
 * that explains the shortfall, and its OK button closes that popup. The message is built from
 * translated strings and the payload figures held by the linked HQMngeMsnCmpEntry.
 */
using UnityEngine;

public class HQMngeMsnCmpEntryRocketCannotBeSelectedButtonER : WidgetEventReceiver {
    public HQMngeMsnCmpEntry HQMngeMsnCmpEntry;

    private void OnClick() {
        // The minimum is lowered by the boost the payload provides. For example, a minimum of 1000
        // with a boost of 200 gives 800.
        float minPayloadRequired = HQMngeMsnCmpEntry.MinPayloadRequired - HQMngeMsnCmpEntry.ExtraBoostProvidedByPayload;
        string message = GameWorldScriptRef.GetCommonGameWorldOrUIString("ROCKET_NOT_POWERFUL_ENOUGH") + "\n";
        message = message + GameWorldScriptRef.GetCommonGameWorldOrUIString( "LAUNCH_TYPE" ) + ": " + LaunchInformation.LaunchTypeToString(HQMngeMsnCmpEntry.LaunchType) + "\n";
        // The line reads "max < adjusted minimum", so with a 600 maximum and the example above it
        // compares 600 against 800.
        message = message + StringsFormatter.GetMassOrPayloadFormattedString(HQMngeMsnCmpEntry.MaxPayloadSupported) + " < " + StringsFormatter.GetMassOrPayloadFormattedString(minPayloadRequired);
        // The breakdown, such as (1000 - 200 = 800), is appended only when a positive boost
        // actually changed the minimum.
        if ( HQMngeMsnCmpEntry.ExtraBoostProvidedByPayload > 0 ) {
            message = message + "(" + StringsFormatter.GetMassOrPayloadFormattedString( HQMngeMsnCmpEntry.MinPayloadRequired ) + " - " +
                      StringsFormatter.GetMassOrPayloadFormattedString( HQMngeMsnCmpEntry.ExtraBoostProvidedByPayload ) + " = " + StringsFormatter.GetMassOrPayloadFormattedString( minPayloadRequired ) + ")";
        }
        SceneOrchestratorScriptRef.AddMessagePopUpOKSmallOverlayToBaseScreen( "BaseScreens/InGameBaseScreen", GameWorldScriptRef.GetCommonGameWorldOrUIString("INFORMATION"), message,
                                                                              OnOKButtonClicked, true );
    }

    private void OnOKButtonClicked() {
        SceneOrchestratorScriptRef.RemoveTopmostOverlay();
    }

}
