/*
 * One row of the categories-or-opened-programs list built by HQPgmCtgsOpenedPgmsListOverlay.
 * SetValues records whether the row is a program category or a program, stores its IDs and owning
 * overlay, loads its thumbnail through an asset callback, and shows the lock and close-program
 * widgets. A click then uses the stored type and IDs to open the next overlay through the scene
 * orchestrator. The stored overlay reference lets HQSolarSystemListEntryCloseButtonER refresh the
 * list after a program is closed.
 */
using UnityEngine;

public class HQPgmCtgsOpenedPgmsListEntry : HQVerticalPanelEntry
{
    public enum ListEntryType
    {
        /// <summary>
        /// Default until SetValues runs; neither branch of ImageClickAction matches it, so clicking
        /// an unset row does nothing.
        /// </summary>
        Undefined = -1,
        ProgramCategories,
        Program
    }

    // Public Fields ----------------------------
    public UITexture            Thumbnail;
    public GameObject           LockTextureGO;
    public GameObject           CloseProgramButtonGO;

    // Private Fields ---------------------------
    private HQPgmCtgsOpenedPgmsListOverlay  _HQSolarSystemListOverlay;
    private ListEntryType                   _listEntryType = ListEntryType.Undefined;
    private SolarSystemElementsKindT        _selectedSolarSystemElementKind = SolarSystemElementsKindT.SOLAR_SYSTEM_ELEMENT_UNDEFINED;
    private string                          _pgmCtgID                       = string.Empty;
    private string                          _pgmID                          = string.Empty;

    // Getters and Setters ----------------------
    public HQPgmCtgsOpenedPgmsListOverlay HQSolarSystemListOverlay
    {
        get
        {
            return _HQSolarSystemListOverlay;
        }
    }

    public SolarSystemElementsKindT SelectedSolarSystemElementKind
    {
        get { return _selectedSolarSystemElementKind; }
    }

    public string PgmCtgID
    {
        get { return _pgmCtgID; }
    }

    public string PgmID
    {
        get { return _pgmID; }
    }

    /// <summary>
    /// A category row opens the categories overlay on PgmCtgID, while a program row opens the
    /// mission configurations overlay for PgmCtgID/PgmID with the current player.
    /// </summary>
    public override void ImageClickAction()
    {
        // In this class CheckForPublicFieldsValidity returns true, so this guard does not stop the
        // click here.
        if (!CheckForPublicFieldsValidity())
        {
            Debug.LogError("Public fields have not been properly set!");
            return;
        }

        if (_listEntryType == ListEntryType.ProgramCategories)
        {
            SceneOrchestratorScriptRef.AddHQPgmCtgsOverlayToBaseScreen(SelectedSolarSystemElementKind, PgmCtgID, 2);
        }
        else if (_listEntryType == ListEntryType.Program)
        {            
            SceneOrchestratorScriptRef.AddHQMsnCnfgsOrRDMsnCmpsOverlayToBaseScreen(SelectedSolarSystemElementKind, PgmCtgID, PgmID, 0, GamePlayerScriptRef.Player, 2);
        }
    }

    /// <summary>
    /// PopulateList calls this right after Initialize; isPgmCtgLocked is the negation of the
    /// player's ProgramCategoryCanBeOpened result for the row's category.
    /// </summary>
    public void SetValues(HQPgmCtgsOpenedPgmsListOverlay hqSolarSystemListOverlay, ListEntryType listEntryType, SolarSystemElementsKindT selectedSolarSystemElementKind, string pgmCtgID,
                          string pgmID, bool isPgmCtgLocked)
    {
        _HQSolarSystemListOverlay       = hqSolarSystemListOverlay;
        _listEntryType                  = listEntryType;
        _selectedSolarSystemElementKind = selectedSolarSystemElementKind;
        _pgmCtgID                       = pgmCtgID;
        _pgmID                          = pgmID;
        if (listEntryType == ListEntryType.ProgramCategories)
        {
            // Category rows use the small category texture; the callback writes into Thumbnail
            // whenever the provider delivers the asset.
            AssetsProviderScriptRef.GetProgramCategoryTextureSmall(pgmCtgID, delegate(Object value)
                                                                             {
                                                                                 Thumbnail.mainTexture = (Texture)value;
                                                                             });
        }
        else if (listEntryType == ListEntryType.Program)
        {
            AssetsProviderScriptRef.GetProgramTexture(pgmCtgID, pgmID, delegate(Object value)
                                                                       {
                                                                           Thumbnail.mainTexture = (Texture)value;
                                                                       });
        }

        // The lock overlay only shows; the click action itself does not check the lock.
        LockTextureGO.SetActive(isPgmCtgLocked);

        // The close button appears only on program rows, because only an opened program can be
        // closed, not a category.
        CloseProgramButtonGO.SetActive(listEntryType == ListEntryType.Program);
    }

    // Basic Methods ----------------------------
    protected override bool CheckForPublicFieldsValidity()
    {
        return true;
    }
}
