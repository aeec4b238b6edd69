/*
 * Widget entry holding thumbnail, name and border references, with program identifiers exposed
 * through read-only getters; this class never assigns the protected fields itself.
 */
using UnityEngine;

public class HQRightHandPanelEntry : WidgetEventReceiver
{
    public GameObject ThumbnailImage;
    public UILabel NameLabel;
    public UITexture ThumbnailBorder;

    protected SolarSystemElementsKindT _solarSystemElementKind;
    protected string _pgmCtgID;
    protected string _pgmID;
    protected int _msnCnfgID;
    protected HQInitiateManageProgramsOverlay _hqInitiateManageProgramsOverlays;

    /// <summary>
    /// Read-only; returns null until code outside this class assigns _pgmCtgID.
    /// </summary>
    public string PgmCtgID
    {
        get { return _pgmCtgID; }
    }
    public string PgmID
    {
        get { return _pgmID; }
    }

    public int MsnCnfgID
    {
        get { return _msnCnfgID; }
    }
}
