/*
 * Shows one row of the challenges-in-progress list and stores the data needed to act on it.
 * SetValues fills the labels and stores the IDs, misc data with its CRC32, the side and agency of
 * the player whose turn it is, the game-over flag and the owning overlay. The resume button later
 * reads GameOver and NextTurnPlayerLabel from it. OnClick makes this row the overlay's selected
 * in-progress entry.
 */
using UnityEngine;

public class MPChallengesInProgressEntry : MPEntry
{
    /*
     ********************************
     *   INSPECTOR EXPOSED VARIABLES   *
     ********************************
     */
    [HideInInspector]
    public MPChallengeListOverlay MPChallengeListOverlay;

    public UILabel GameNameLabel;
    public UILabel GameModeAndFactionLabel;
    public UILabel NextTurnPlayerLabel;
    public UILabel TimestampLabel;
    public UILabel TurnSeasonLabel;

    private int _challengeID;
    private int _instanceID;
    public string _miscData;
    private long _miscDataCRC32;
    private int _currTurnPlayerSide;
    private SpaceAgencyT _currPlayerTurnSpaceAgency;
    private bool _gameOver;

    public int ChallengeID
    {
        get
        {
            return _challengeID;
        }
        set
        {
            _challengeID = value;
        }
    }

    public int InstanceID
    {
        get
        {
            return _instanceID;
        }
        set
        {
            _instanceID = value;
        }
    }

    public string MiscData
    {
        get
        {
            return _miscData;
        }
        set
        {
            _miscData = value;
        }
    }

    public long MiscDataCRC32
    {
        get
        {
            return _miscDataCRC32;
        }
        set
        {
            _miscDataCRC32 = value;
        }
    }
    

    public int CurrTurnPlayerSide
    {
        get
        {
            return _currTurnPlayerSide;
        }
        set
        {
            _currTurnPlayerSide = value;
        }
    }

    /// <summary>
    /// Read-only; only SetValues assigns it.
    /// </summary>
    public SpaceAgencyT CurrPlayerTurnSpaceAgency
    {
        get
        {
            return _currPlayerTurnSpaceAgency;
        }
    }

    public bool GameOver
    {
        get
        {
            return _gameOver;
        }
        set
        {
            _gameOver = value;
        }
    }

    /*
     ***************************
     *   PUBLIC FUNCTIONS    *
     ***************************
     */
    public void SetValues(int challengeID, int instanceID, string gameName, string gameMode, string nextTurnPlayer, int currTurnPlayerSide, SpaceAgencyT currTurnPlayerSpaceAgency, string timestamp, int turnNum, string miscData, 
        long miscDataCRC32, bool gameOver, MPChallengeListOverlay mpChallengeListOverlay, bool enableGuidanceUnderlay)
    {
        // SetValues must run before OnClick, because it wires the MPChallengeListOverlay reference
        // that OnClick uses.
        _challengeID = challengeID;
        _instanceID = instanceID;
        GameNameLabel.text = gameName;
        GameModeAndFactionLabel.text = gameMode;
        NextTurnPlayerLabel.text = nextTurnPlayer;
        _currTurnPlayerSide = currTurnPlayerSide;
        _currPlayerTurnSpaceAgency = currTurnPlayerSpaceAgency;
        TimestampLabel.text = timestamp;
        // The turn number is shown with an in-game year and quarter, worked out below.
        TurnSeasonLabel.text = ComputeTurnSeasonLabelValue(turnNum);
        _miscData = miscData;
        _miscDataCRC32 = miscDataCRC32;        
        _gameOver = gameOver;
        MPChallengeListOverlay = mpChallengeListOverlay;
        GuidanceUnderlayGO.SetActive(enableGuidanceUnderlay);
    }

    private string ComputeTurnSeasonLabelValue(int turnNum)
    {
        // Two turns make a quarter and four quarters a year, counting from 1955 Q1. Example:
        // turnNum 10 gives (9)/2 = 4, year index 1, quarter index 0, so "10 / 1956.Q1"; turns 1
        // and 2 both give 1955.Q1, and so does turn 0, because integer division truncates toward
        // zero.
        int thisTurnQuarterNum  = (turnNum - 1) / 2;
        
        int yearNum = (int)(thisTurnQuarterNum / 4);
        
        int qNum = (int)(thisTurnQuarterNum % 4);

        int currYear = 1955 + yearNum;
        int currQ = 1 + qNum;

        return turnNum + " / " + currYear.ToString() + ".Q" + currQ.ToString();
    }

    /*
     ********************
     *   PUBLIC ENGINE FUNCTIONS    *
     ********************
     */

    public void OnClick()
    {
        // The overlay's setter unhighlights the previously selected row, highlights this one and
        // enables the action button.
        MPChallengeListOverlay.SelectedMPChallengesInProgressEntry = this;
    }
}
