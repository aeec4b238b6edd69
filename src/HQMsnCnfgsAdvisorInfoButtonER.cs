/// <summary>
/// Builds and shows the advisor's assessment of a mission configuration when clicked. SetValues
/// must be called first to store the program category, program, configuration ID and the average
/// reliability of the mission components, because OnClick reads only those fields. A NaN
/// reliability yields a prompt to select a rocket. Otherwise the configuration manager reports
/// which goal dependencies the player has not achieved. The message then gives either the combined
/// reliability with a recommendation or the penalties for each goal. Penalty messages use the large
/// pop-up and all others the medium one, and OK closes the topmost overlay.
/// </summary>
public class HQMsnCnfgsAdvisorInfoButtonER : WidgetEventReceiver
{
    private string _pgmCtgID;
    private string _pgmID;
    private int _msnCnfgID;
    private float _msnCmpsAverageReliability;
    /// <summary>
    /// The player's zero-based space agency index selects from this array when the advisor title is
    /// built, so it needs an entry for every agency value; three names are listed.
    /// </summary>
    private string[] _advisorName = {"Dr. Aldrin", "Dr. von Braun", "Chief Designer Korolev"};

    private void OnClick()
    {
        var infoMessage = string.Empty;
        // This flag is set only when penalties are listed, and it picks the large pop-up over the
        // medium one.
        var msgGravity = false;
        // NaN must be caught here before the thresholds are checked, because a NaN value fails
        // every < comparison and would otherwise fall through to the safe-to-launch advice.
        if (!float.IsNaN(_msnCmpsAverageReliability))
        {
            var goalsDependenciesUnachievedByPlayer =
                GameWorldScriptRef.MissionsConfigurationsManagerRef.GetGoalsDependenciesUnachievedByPlayer(_pgmCtgID,
                    _pgmID, _msnCnfgID, GamePlayerScriptRef.Player);
            if (goalsDependenciesUnachievedByPlayer.Count == 0)
            {
                infoMessage += GameWorldScriptRef.GetCommonGameWorldOrUIString("NO_PENALTIES") + "\n";
                infoMessage += GameWorldScriptRef.GetCommonGameWorldOrUIString("COMBINED_RELIABILITY") + " " +
                               StringsFormatter
                                   .GetPercentageFormattedStringOneDecimalPlace(_msnCmpsAverageReliability) +
                               ".\n\n";
                infoMessage += GameWorldScriptRef.GetCommonGameWorldOrUIString("ADVISOR_RECOMMENDATION_IS") + ": \"";
                // Thresholds are in percent and are checked from lowest up. For example, 50 is not
                // below 40 but is below 65, so it gets the spend-more advice, while exactly 80
                // reaches the final branch.
                if (_msnCmpsAverageReliability < 40f)
                    infoMessage += GameWorldScriptRef.GetCommonGameWorldOrUIString("STRONGLY_SPEND_MORE_RD_FUNDS");
                else if (_msnCmpsAverageReliability < 65f)
                    infoMessage += GameWorldScriptRef.GetCommonGameWorldOrUIString("SPEND_MORE_RD_FUNDS");
                else if (_msnCmpsAverageReliability < 80f)
                    infoMessage += GameWorldScriptRef.GetCommonGameWorldOrUIString("RELATIVELY_SAFE_TO_LAUNCH");
                else
                    infoMessage += GameWorldScriptRef.GetCommonGameWorldOrUIString("SAFE_TO_LAUNCH");
                infoMessage += "\"";
            }
            else
            {
                msgGravity = true;
                var goalsManager = GameWorldScriptRef.GoalsManagerRef;
                var missionComponentsManager = GameWorldScriptRef.MissionComponentsManagerRef;
                infoMessage += GameWorldScriptRef.GetCommonGameWorldOrUIString("WARNING_MISSION_WILL_SUFFER_PENALTIES") +
                               ":\n\n";
                // Each unachieved goal adds a line with its name, followed by one indented line
                // for each involved mission component with that component's penalty amount.
                foreach (var goalDependency in goalsDependenciesUnachievedByPlayer)
                {
                    infoMessage = infoMessage + GameWorldScriptRef.GetCommonGameWorldOrUIString("GOAL") + ": " +
                                  goalsManager.GetGoalName(goalDependency.GoalID) + "\n";
                    foreach (var missionComponentInvolved in goalDependency.MsnCmpsInvolved)
                        infoMessage = infoMessage + "    " + GameWorldScriptRef.GetCommonGameWorldOrUIString("MSN_CMP") +
                                      ": " +
                                      missionComponentsManager.GetMissionComponentName(missionComponentInvolved
                                          .MsnCmpID) + " - " + GameWorldScriptRef.GetCommonGameWorldOrUIString("PENALTY") +
                                      ": " +
                                      StringsFormatter.GetPercentageFormattedStringOneDecimalPlace(
                                          missionComponentInvolved.Amount) + "\n";
                }
            }
        }
        else
        {
            infoMessage = GameWorldScriptRef.GetCommonGameWorldOrUIString("YOU_NEED_TO_SELECT_A_ROCKET");
        }

        var advisorName = _advisorName[GamePlayerScriptRef.Player.SpaceAgencyAsZeroBasedIndex] +
                          GameWorldScriptRef.GetCommonGameWorldOrUIString("POSSESSIVE_ADVICE");
        if (msgGravity)
            SceneOrchestratorScriptRef.AddMessagePopUpOKLargeOverlayToBaseScreen("BaseScreens/InGameBaseScreen",
                advisorName,
                infoMessage, OnMessageBoxOKButtonClicked, true);
        else
            SceneOrchestratorScriptRef.AddMessagePopUpOKMediumOverlayToBaseScreen("BaseScreens/InGameBaseScreen",
                advisorName,
                infoMessage, OnMessageBoxOKButtonClicked, true);
    }

    public void SetValues(string pgmCtgID, string pgmID, int msnCnfgID, float msnCmpsAverageReliability)
    {
        _pgmCtgID = pgmCtgID;
        _pgmID = pgmID;
        _msnCnfgID = msnCnfgID;
        _msnCmpsAverageReliability = msnCmpsAverageReliability;
    }

    private void OnMessageBoxOKButtonClicked()
    {
        SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
    }
}
