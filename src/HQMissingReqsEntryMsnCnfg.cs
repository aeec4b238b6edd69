/*
 * Fills one mission configuration row in the missing requirements grid. It shows the category,
 * program and configuration images together with their names, which the caller has already
 * resolved. The row keeps the three IDs so that clicking one of its images can redirect to the
 * matching screen. The textures are set in callbacks, while the labels are assigned directly.
 */
using System;
using UnityEngine;

public class HQMissingReqsEntryMsnCnfg : WidgetEventReceiver
{
    public UITexture PgmCtgIDTexture;
    public UITexture PgmIDTexture;
    public UITexture MsnCnfgIDTexture;

    public UILabel PgmCtgNameLabel;
    public UILabel PgmNameLabel;
    public UILabel MsnCnfgNameLabel;

    public UIDragScrollView[] ImagesDragScrollViews;

    /// <summary>
    /// These IDs are read through the properties below by HQMissingReqsEntryMsnCnfgImage when an
    /// image is clicked.
    /// </summary>
    private string _pgmCtgID;
    private string _pgmID;
    private int _msnCnfgID;

    public string PgmCtgID
    {
        get
        {
            return _pgmCtgID;
        }
    }

    public string PgmID
    {
        get
        {
            return _pgmID;
        }
    }

    public int MsnCnfgID
    {
        get
        {
            return _msnCnfgID;
        }
    }

    public void SetValues(string pgmCtgID, string pgmID, int msnCnfgID, string pgmCtgName, string pgmName, string msnCnfgName, 
        UIScrollView requirementsGridPanel)
    {
        _pgmCtgID = pgmCtgID;
        _pgmID = pgmID;
        _msnCnfgID = msnCnfgID;

        // Each texture lookup is keyed by the IDs down to its own level: the category ID alone,
        // then category and program, then all three.
        AssetsProviderScriptRef.GetProgramCategoryTexture(pgmCtgID, delegate(UnityEngine.Object value)
        {
            PgmCtgIDTexture.mainTexture = (Texture)value;
        });

        AssetsProviderScriptRef.GetProgramTexture(pgmCtgID, pgmID, delegate(UnityEngine.Object value)
        {
            PgmIDTexture.mainTexture = (Texture)value;
        });

        AssetsProviderScriptRef.GetMissionConfigurationTexture(pgmCtgID, pgmID, msnCnfgID, delegate(UnityEngine.Object value)
        {
            MsnCnfgIDTexture.mainTexture = (Texture)value;
        });

        PgmCtgNameLabel.text = pgmCtgName;
        PgmNameLabel.text = pgmName;
        MsnCnfgNameLabel.text = msnCnfgName;

        // Every image's drag area is bound to the grid's scroll view, so dragging on an image
        // scrolls the requirements list.
        for (int i = 0; i < ImagesDragScrollViews.Length; i++)
        {
            ImagesDragScrollViews[i].scrollView = requirementsGridPanel;
        }
    }
}
