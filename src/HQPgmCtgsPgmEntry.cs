/*
 * One program row in HQPgmCtgsOverlay's right panel. SetValues loads the program thumbnail, stores
 * the IDs and the owning overlay, and decides the row's state: opened, available to be opened, or
 * cannot be opened. Setting that state through ProgramEntryState colours the thumbnail border.
 * SetValues also fills the goals label from three goal ID lists that the player's
 * GetNumGoalsAccomplishedForProgramID fills. Clicking the row opens the programs overlay for this
 * program.
 */
using UnityEngine;
using System.Collections.Generic;

public class HQPgmCtgsPgmEntry : HQRightHandPanelEntry
{
    /// <summary>
    /// Each state maps to one of the three public border colours in the ProgramEntryState setter.
    /// </summary>
    public enum ProgramEntryStateKindT
    {
        AVAILABLE_TO_BE_OPENED,
        OPENED,
        CANNOT_BE_OPENED
    }

    // Public Fields --------------------

    // References
    // --
    public UILabel                      GoalsAccomplishedLabel;
    public HQPgmCtgsPgmInfoButtonER     HQPgmInformationButtonERScriptRef;
    public GameObject                   MultipleMsnCnfgsButton;
    public Color                        ProgramAvailableToBeOpenedColor;
    public Color                        ProgramOpenedColor;
    public Color                        ProgramCannotBeOpenedColor;   

    // Private Fields --------------------

    // Data
    // --
    private ProgramEntryStateKindT      _programEntryState;
    /// <summary>
    /// Set at the end of SetValues from the missions configurations manager, using the same IDs
    /// HQPgmCtgsOverlay uses for the numMsnCnfgs argument.
    /// </summary>
    private int                         _numMsnCnfgs                          = 0;
    /// <summary>
    /// These three lists are handed to the player to fill; the getters below return the same list
    /// objects, not copies.
    /// </summary>
    private List<string>                _goalsAccomplishedAndUnaccomplishedIDs = new List<string>();
    private List<string>                _goalsAccomplishedIDs                 = new List<string>();
    private List<string>                _goalsUnaccomplishedIDs               = new List<string>();

    // Public Methods --------------------

    // Getters / Setters

    public ProgramEntryStateKindT ProgramEntryState
    {
        get
        {
            return _programEntryState;
        }
        // State must be assigned through this property rather than the field, or the border colour
        // will not follow the state.
        set
        {
            _programEntryState = value;
            if (value == ProgramEntryStateKindT.AVAILABLE_TO_BE_OPENED)
            {
                ThumbnailBorder.color = ProgramAvailableToBeOpenedColor;
            }
            else if (value == ProgramEntryStateKindT.OPENED)
            {
                ThumbnailBorder.color = ProgramOpenedColor;
            }
            else if (value == ProgramEntryStateKindT.CANNOT_BE_OPENED)
            {
                ThumbnailBorder.color = ProgramCannotBeOpenedColor;
            }
        }
    }
    
    public List<string> GoalsAccomplishedAndUnaccomplishedIDs
    {
        get
        {
            return _goalsAccomplishedAndUnaccomplishedIDs;
        }
    }

    public List<string> GoalsAccomplishedIDs
    {
        get
        {
            return _goalsAccomplishedIDs;
        }
    }

    public List<string> GoalsUnaccomplishedIDs
    {
        get
        {
            return _goalsUnaccomplishedIDs;
        }
    }

    public void SetValues(SolarSystemElementsKindT solarSystemElementKind, string pgmCtgID, string pgmID, HQPgmCtgsOverlay hqPgmCtgsOverlay, string pgmName, bool pgmCtgCanBeOpened,
                          int numMsnCnfgs, Player player, ProgramsManager programsManager, MissionsConfigurationsManager missionsConfigurationsManager,
                          GoalsManager goalsManager, AssetsProvider assetsProvider)
    {
        // Set Values of Thumbnail
        assetsProvider.GetProgramTexture(pgmCtgID, pgmID,
                                         delegate(Object value)
                                         {
                                             ThumbnailImage.GetComponent<UITexture>().mainTexture = (Texture)value;
                                         });

        _solarSystemElementKind = solarSystemElementKind;
        _pgmCtgID               = pgmCtgID;
        _pgmID                  = pgmID;
        _hqInitiateManageProgramsOverlays = hqPgmCtgsOverlay;

        NameLabel.text = pgmName;

        HQPgmInformationButtonERScriptRef.PgmCtgID = pgmCtgID;
        HQPgmInformationButtonERScriptRef.PgmID = pgmID;

        // There is no point in showing the "Multiple Msn Cnfgs" button if we aren't actually going to be able to select any of them;

        MultipleMsnCnfgsButton.SetActive(numMsnCnfgs > 1);

        // A category that cannot be opened makes the row CANNOT_BE_OPENED regardless of the
        // program; otherwise an opened program wins, and only then is CanOpenProgram asked.
        if (pgmCtgCanBeOpened)
        {
            if (player.IsProgramOpened(_pgmCtgID, _pgmID))
            {
                ProgramEntryState = ProgramEntryStateKindT.OPENED;                
            }
            else
            {    
                // Receives the goal prerequisites not yet reached by the player, as collected by
                // CanOpenProgram.
                List<string> unreachedGoalsPreReqs = new List<string>();

                if (programsManager.CanOpenProgram(pgmCtgID, pgmID, player.GoalsAchievedIDs, unreachedGoalsPreReqs))
                {
                    ProgramEntryState = ProgramEntryStateKindT.AVAILABLE_TO_BE_OPENED;
                }
                else
                {
                    ProgramEntryState = ProgramEntryStateKindT.CANNOT_BE_OPENED;
                }
            }
        }
        else
        {
            ProgramEntryState = ProgramEntryStateKindT.CANNOT_BE_OPENED;
        }

        // Set Values of Information Labels

        player.GetNumGoalsAccomplishedForProgramID(pgmCtgID, pgmID, missionsConfigurationsManager, goalsManager, _goalsAccomplishedAndUnaccomplishedIDs,
                                                   _goalsAccomplishedIDs, _goalsUnaccomplishedIDs);

        // Shows accomplished goals over all goals, e.g. 2 accomplished of 5 gives "<localized
        // GOALS_ACCOMPLISHED>: 2/5".
        GoalsAccomplishedLabel.text = GameWorldScriptRef.GetCommonGameWorldOrUIString("GOALS_ACCOMPLISHED") + ": " + _goalsAccomplishedIDs.Count.ToString() + "/" +
                                      _goalsAccomplishedAndUnaccomplishedIDs.Count.ToString();

        _numMsnCnfgs = missionsConfigurationsManager.GetNumberOfMissionsConfigurations(_pgmCtgID, _pgmID);
    }

    // Overriden Methods -----------------
    private void OnClick()
    {
        Debug.Log("Clicked PgmCtgID: " + _pgmCtgID + " PgmID: " + _pgmID);
        // Opens the programs overlay for the IDs and element kind stored by SetValues.
        SceneOrchestratorScriptRef.AddHQPgmsOverlayToBaseScreen(_solarSystemElementKind, _pgmCtgID, _pgmID, 1);
    }

    // Message Popup Overlays
    private void OnPopupOKButtonClicked()
    {
        // Closes the message popup by removing the topmost overlay.
        SceneOrchestratorScriptRef.RemoveTopmostOverlay();
    }
}
