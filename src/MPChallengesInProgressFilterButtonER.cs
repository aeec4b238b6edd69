/*
 * Sets one of the in-progress overlay's three listing flags (my turn, opponent's turn, finished
 * games) from a toggle's state, chosen by the button type set on this instance.
 */
using UnityEngine;

public class MPChallengesInProgressFilterButtonER : WidgetEventReceiver
{
    /*
     ********************************
     *   GENERIC ENGINE VARIABLES   *
     ********************************
     */

    public enum ChallengesInProgressFilterButtonT
    {
        MyTurn,
        OpponentTurn,
        FinishedGames
    }

    public UIToggle Toggle;
    public MPChallengesInProgressOverlay MPChallengesInProgressOverlay;
    public ChallengesInProgressFilterButtonT ChallengesInProgressFilterButtonType;

    /*
     ***************************
     *   PUBLIC FUNCTIONS *
     ***************************
     */

    public void OnChange()
    {
        // The toggle's current value is written straight into the matching property of
        // MPChallengesInProgressOverlay.
        bool selected = Toggle.value;

        if (ChallengesInProgressFilterButtonType == ChallengesInProgressFilterButtonT.MyTurn)
        {
            MPChallengesInProgressOverlay.ListChallengesForMyTurn = selected;
        }
        else if (ChallengesInProgressFilterButtonType == ChallengesInProgressFilterButtonT.OpponentTurn)
        {
            MPChallengesInProgressOverlay.ListChallengesForOpponentsTurn = selected;
        }
        else if (ChallengesInProgressFilterButtonType == ChallengesInProgressFilterButtonT.FinishedGames)
        {
            MPChallengesInProgressOverlay.ListChallengesFinished = selected;
        }
    }
}
