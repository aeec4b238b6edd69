/// <summary>
/// Lists the possible results of a mission step and turns each into a short English sentence for
/// display.
/// </summary>
public class MissionStepOutcome
{
    public enum MissionStepOutcomeT
    {
        /// <summary>
        /// The explicit -2 fixes the rest in order: UNITIALIZED is -1, NOT_PERFORMED 0,
        /// CATASTROPHIC 1, FAILURE 2, MINOR_GLITCH 3, MINOR_GLITCH_SOLVED 4, SUCCESSFUL 5, the
        /// first scrub 6 and the second-scrub value 7. NOT_PERFORMED is therefore the value an
        /// unset field of this type holds.
        /// </summary>
        MSN_STEP_OUTCOME_NOT_YET_COMPUTED = -2,
        MSN_STEP_OUTCOME_UNITIALIZED,
        MSN_STEP_OUTCOME_NOT_PERFORMED,
        MSN_STEP_OUTCOME_CATASTROPHIC,
        MSN_STEP_OUTCOME_FAILURE,
        MSN_STEP_OUTCOME_MINOR_GLITCH,
        MSN_STEP_OUTCOME_MINOR_GLITCH_SOLVED,
        MSN_STEP_OUTCOME_SUCCESSFUL,
        MSN_STEP_OUTCOME_MISSION_SCRUBBED_AND_POSTPONED_FOR_X_DAYS,
        MSN_STEP_OUTCOME_MISSION_SCRUBBED_AND_POSTPONED_FOR_X_DAYS_SECOND_TIME_IN_SAME_SEASON
    }

    public static string MissionStepOutcomeToString(MissionStepOutcome.MissionStepOutcomeT missionStepOutcome)
    {
        string result = string.Empty;
        // MSN_STEP_OUTCOME_NOT_YET_COMPUTED has no case, so it falls through and returns the empty
        // string, as does any value that names no member.
        switch (missionStepOutcome)
        {
        case MissionStepOutcome.MissionStepOutcomeT.MSN_STEP_OUTCOME_UNITIALIZED:
            result = "Uninitialized.";
            break;
        case MissionStepOutcome.MissionStepOutcomeT.MSN_STEP_OUTCOME_NOT_PERFORMED:
            result = "Not performed.";
            break;
        case MissionStepOutcome.MissionStepOutcomeT.MSN_STEP_OUTCOME_CATASTROPHIC:
            result = "Catastrophic.";
            break;
        case MissionStepOutcome.MissionStepOutcomeT.MSN_STEP_OUTCOME_FAILURE:
            result = "Failure.";
            break;
        case MissionStepOutcome.MissionStepOutcomeT.MSN_STEP_OUTCOME_MINOR_GLITCH:
            result = "Minor glitch.";
            break;
        case MissionStepOutcome.MissionStepOutcomeT.MSN_STEP_OUTCOME_MINOR_GLITCH_SOLVED:
            result = "Minor glitch solved.";
            break;
        case MissionStepOutcome.MissionStepOutcomeT.MSN_STEP_OUTCOME_SUCCESSFUL:
            result = "Successful.";
            break;
        case MissionStepOutcome.MissionStepOutcomeT.MSN_STEP_OUTCOME_MISSION_SCRUBBED_AND_POSTPONED_FOR_X_DAYS:
            result = "Mission scrubbed and postponed.";
            break;
        case MissionStepOutcome.MissionStepOutcomeT.MSN_STEP_OUTCOME_MISSION_SCRUBBED_AND_POSTPONED_FOR_X_DAYS_SECOND_TIME_IN_SAME_SEASON:
            result = "Mission scrubbed and postponed by the second time in this season.";
            break;
        }
        return result;
    }
}
