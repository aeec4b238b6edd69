/*
 * A thumbnail tile for one mission configuration. It loads the tile's image through a callback
 * and, when clicked, reports the program category, program and configuration IDs to the owning
 * overlay as the new selection.
 */
using UnityEngine;

public class HQMsnCnfgsThumbnailEntry : ThumbnailEntry {
    #region private variables

    private string _pgmCtgID;
    private string _pgmID;
    private int _msnCnfgID;
    private HQMsnCnfgsOverlay _hqMsnCnfgsOverlay;

    #endregion

    public void SetValues( string pgmCtgID, string pgmID, int msnCnfgID, HQMsnCnfgsOverlay hqMsnCnfgsOverlay, bool entryMustBeCheckedOnLoad ) {
        _pgmCtgID = pgmCtgID;
        _pgmID = pgmID;
        _msnCnfgID = msnCnfgID;
        _hqMsnCnfgsOverlay = hqMsnCnfgsOverlay;
        // The texture is assigned inside the callback when the provider delivers it; a value that
        // is not a Texture becomes null.
        AssetsProviderScriptRef.GetMissionConfigurationThumbnailTexture(pgmCtgID, pgmID, msnCnfgID, value => { ThumbnailTexture.mainTexture = value as Texture; } );
        // This passes the checked state to the base ThumbnailEntry.
        SetValues( entryMustBeCheckedOnLoad );
    }

    private void OnClick() {
        _hqMsnCnfgsOverlay.SetNewSelectedMsnCnfgID(_pgmCtgID, _pgmID, _msnCnfgID);
    }

}
