/*
 * Passes one filter toggle's state from the challenge list UI to an MPChallengeListOverlay. Each
 * instance is set up with a single ChallengeListFilterButtonT value. OnChange reads the UIToggle
 * and sorts that value into one of three kinds: a public/private flag, a game mode or a faction.
 * It maps game modes to MPGameModeT and factions to SpaceAgencyT, then calls the matching Update
 * method on the overlay, which changes its filter state and repopulates the list.
 */
using UnityEngine;

public class MPChallengeListFilterButtonER : WidgetEventReceiver
{
    /*
     ********************************
     *   GENERIC ENGINE VARIABLES   *
     ********************************
     */

    public enum ChallengeListFilterButtonT
    {
        /// <summary>
        /// Each member picks which overlay filter the button drives; the game-mode and faction
        /// members must also be listed in the matching Is...ChallengeFilterButton helper, or
        /// OnChange falls through every branch and does nothing.
        /// </summary>
        PublicChallenge,
        PrivateChallenge,
        GameModeColdWar,
        GameModeFreeform,
        FactionNASA,
        FactionSoviet,
        FactionGSA
    }

    public UIToggle Toggle;
    public MPChallengeListOverlay MPChallengeListOverlay;
    public ChallengeListFilterButtonT JoinChallengeFilterButtonType;

    /*
     ***************************
     *   PUBLIC FUNCTIONS *
     ***************************
     */

    public void OnChange()
    {
        // A checked toggle adds the category to what the overlay lists, and an unchecked one
        // removes it.
        bool selected = Toggle.value;

        if (JoinChallengeFilterButtonType == ChallengeListFilterButtonT.PublicChallenge)
        {
            MPChallengeListOverlay.UpdatePublicChallengesFilter(selected);
        }
        else if (JoinChallengeFilterButtonType == ChallengeListFilterButtonT.PrivateChallenge)
        {
            MPChallengeListOverlay.UpdatePrivateChallengesFilter(selected);
        }
        else if (IsGameModeChallengeFilterButton(JoinChallengeFilterButtonType))
        {
            // Example: a GameModeFreeform button whose toggle is unchecked calls
            // UpdateGameModeFilter(MPGameModeT.Freeform, false), which takes Freeform out of the
            // overlay's game-mode set.
            MPChallengeListOverlay.UpdateGameModeFilter(RetrieveMPGameModeFromJoinChallengeFilterButtonT(JoinChallengeFilterButtonType), selected);
        }
        else if (IsFactionChallengeFilterButton(JoinChallengeFilterButtonType))
        {
            // Example: a FactionGSA button being checked calls
            // UpdateSpaceAgencyFilter(SpaceAgencyT.GSA, true).
            MPChallengeListOverlay.UpdateSpaceAgencyFilter(RetrieveSpaceAgencyFromJoinChallengeFilterButtonT(JoinChallengeFilterButtonType), selected);
        }
    }

    /*
     *******************************
     *   PRIVATE ENGINE FUNCTIONS  *
     *******************************
     */

    private bool IsGameModeChallengeFilterButton(ChallengeListFilterButtonT joinChallengeFilterButtonType)
    {
        // Only ColdWar and Freeform count as game-mode buttons.
        return joinChallengeFilterButtonType == ChallengeListFilterButtonT.GameModeColdWar
            || joinChallengeFilterButtonType == ChallengeListFilterButtonT.GameModeFreeform;
    }

    /// <summary>
    /// Maps a game-mode button type to its MPGameModeT, and any other type to
    /// MPGameModeT.Undefined; OnChange only calls it after the game-mode check has passed.
    /// </summary>
    private MPGameModeT RetrieveMPGameModeFromJoinChallengeFilterButtonT(ChallengeListFilterButtonT joinChallengeFilterButtonType)
    {
        if (IsGameModeChallengeFilterButton(joinChallengeFilterButtonType))
        {
            if (joinChallengeFilterButtonType == ChallengeListFilterButtonT.GameModeColdWar)
            {
                return MPGameModeT.ColdWar;
            }
            else if (joinChallengeFilterButtonType == ChallengeListFilterButtonT.GameModeFreeform)
            {
                return MPGameModeT.Freeform;
            }
        }
        return MPGameModeT.Undefined;
    }

    /// <summary>
    /// Maps a faction button type to its SpaceAgencyT, and any other type to
    /// SpaceAgencyT.SpaceAgencyUndefined.
    /// </summary>
    private SpaceAgencyT RetrieveSpaceAgencyFromJoinChallengeFilterButtonT(ChallengeListFilterButtonT joinChallengeFilterButtonType)
    {
        if (IsFactionChallengeFilterButton(joinChallengeFilterButtonType))
        {
            if (joinChallengeFilterButtonType == ChallengeListFilterButtonT.FactionNASA)
            {
                return SpaceAgencyT.NASA;
            }
            else if (joinChallengeFilterButtonType == ChallengeListFilterButtonT.FactionSoviet)
            {
                return SpaceAgencyT.Soviet;
            }
            else if (joinChallengeFilterButtonType == ChallengeListFilterButtonT.FactionGSA)
            {
                return SpaceAgencyT.GSA;
            }
        }
        return SpaceAgencyT.SpaceAgencyUndefined;
    }

    private bool IsFactionChallengeFilterButton(ChallengeListFilterButtonT joinChallengeFilterButtonType)
    {
        // NASA, Soviet and GSA are the three faction buttons.
        return joinChallengeFilterButtonType == ChallengeListFilterButtonT.FactionNASA
            || joinChallengeFilterButtonType == ChallengeListFilterButtonT.FactionSoviet
            || joinChallengeFilterButtonType == ChallengeListFilterButtonT.FactionGSA;
    }
}
