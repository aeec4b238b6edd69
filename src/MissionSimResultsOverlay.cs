/*
 * Mission outcome overlay. SetValues stores the mission's IDs, season, steps, outcome, component
 * update results, achieved goals and points, and Initialize then sets the base screen header and
 * builds the steps diagram. The diagram prefab path comes from the configuration, the season and a
 * suffix for the screen resolution. The prefab is instantiated under
 * MissionConfigurationDetailNode and given this overlay through its SetValues.
 */
using Tools.Extensions;
using System.Collections.Generic;
using UnityEngine;

public class MissionSimResultsOverlay : UIScreenOrOverlay
{
    public GameObject MissionConfigurationDetailNode;
    public UILabel MissionStepsTitleLabel;
    public UILabel MissionStepNameLabel;

    private List<MissionComponent> _RDedMissionComponents = new List<MissionComponent>();
    private List<int> _previousReliabilities = new List<int>();
    private List<int> _reliabilitiesImprovements = new List<int>();


    private string _pgmCtgID;
    private string _pgmID;
    private int    _msnCnfgID;
    private int    _season;
    private List<MissionStep> _missionSteps;
    private MissionOutcome.MissionOutcomeT _missionOutcome;

    private MissionComponentsUpdateResults _missionComponentsUpdateResults;
    private List<string> _goalsAchievedDuringMissionSim;
    private int _pointsEarnedOrDeducted;


    public override void Initialize()
    {
        base.Initialize();

        GameObject baseScreen = SceneOrchestratorScriptRef.GetTopSceneBaseScreen(0);

        // The header switches to the end-of-season and mission outcome texts.
        baseScreen.GetComponent<InGameBaseScreen>().SetValues(GameWorldScriptRef.GetCommonGameWorldOrUIString("END_SEASON"), GameWorldScriptRef.GetCommonGameWorldOrUIString("MISSION_OUTCOME"), false, false, false);

        // SetValues must run before this, because the season and configuration IDs used for the
        // diagram come from it.
        InitializeMissionStepsDiagram(_season);
    }

    public void SetValues(string pgmCtgID, string pgmID, int msnCnfgID, int season, List<MissionStep> missionSteps, MissionOutcome.MissionOutcomeT missionOutcome, MissionComponentsUpdateResults msnCmpsUpdateResults, List<string> goalsAchievedDuringMissionSim, int pointsEarnedOrDeducted)
    {
        _pgmCtgID = pgmCtgID;
        _pgmID = pgmID;
        _msnCnfgID = msnCnfgID;
        _season = season;
        _missionSteps = missionSteps;
        _missionOutcome = missionOutcome;

        _missionComponentsUpdateResults = msnCmpsUpdateResults;
        _goalsAchievedDuringMissionSim = goalsAchievedDuringMissionSim;
        _pointsEarnedOrDeducted = pointsEarnedOrDeducted;
    }

    public void InitializeMissionStepsDiagram(int currSeason)
    {
        // The prefab path uses the stored _season, and the instance is parented under
        // MissionConfigurationDetailNode.
        GameObject msnCnfgDetailMicroDiagram = InstantiateAndParentGameObject(ResourcesPathProvider.GetMsnCnfgDetailMicroDiagram(_pgmCtgID, _pgmID, _msnCnfgID, _season) + SceneOrchestratorScriptRef.GetSuffixBasedOnCurrentScreenResolution(), MissionConfigurationDetailNode.transform, -1);
        // The diagram gets null and this overlay as its values.
        msnCnfgDetailMicroDiagram.GetComponent<HQMsnCnfgMicroDiagramDetail>().SetValues(null,this);
    }
}
