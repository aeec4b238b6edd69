/*
 * Holds the toggles of a micro diagram and links it to an info overlay, a simulation results
 * overlay, or both. Step buttons check which link is not null to decide what activating a toggle
 * does.
 */
using UnityEngine;

public class HQMsnCnfgMicroDiagramDetail : MonoBehaviour
{
    public UIToggle DummyCheckbox;
    public UIToggle[] MissionStepsCheckboxes;

    private MsnCnfgInfoOverlay _msnCnfgInfoOverlay;
    private MissionSimResultsOverlay _missionSimResultsOverlay;

    public MsnCnfgInfoOverlay MsnCnfgInfoOverlay
    {
        get { return _msnCnfgInfoOverlay; }
    }

    public MissionSimResultsOverlay MissionSimResultsOverlay
    {
        get { return _missionSimResultsOverlay; }
    }

    public void SetValues(MsnCnfgInfoOverlay msnCnfgInfoOverlay, MissionSimResultsOverlay missionSimResultsOverlay)
    {
        _msnCnfgInfoOverlay = msnCnfgInfoOverlay;
        _missionSimResultsOverlay = missionSimResultsOverlay;
    }
}
