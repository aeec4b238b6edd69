/*
 * Holds the info overlay reference that season buttons in the macro diagram use to open a season's
 * micro diagram. SetValues must run before any such click.
 */
using UnityEngine;

public class HQMsnCnfgMacroDiagramDetail : MonoBehaviour
{
    private MsnCnfgInfoOverlay _msnCnfgInfoOverlay;

    public MsnCnfgInfoOverlay MsnCnfgInfoOverlayScriptRef
    {
        get
        {
            return _msnCnfgInfoOverlay;
        }
    }

    public void SetValues(MsnCnfgInfoOverlay msnCnfgInfoOverlay)
    {
        _msnCnfgInfoOverlay = msnCnfgInfoOverlay;
    }
}
