/*
 * Shows the results of the R&D step for the player's mission components. Initialize sets the
 * header and runs PerformRDProcessOnPlayerMsnCmps, which fills the lists of R&D'd components,
 * previous reliabilities and adjusted improvements. It then builds one thumbnail per component and
 * selects the first one. A selection, made either at startup or from a thumbnail click, sets the
 * name, diagram and reliability bar, restarts the count-up animation that Update drives, and
 * provides the selected ID to the graph overrides. Those overrides build a quarterly reliability
 * graph from that component's records.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ETRDResultsOverlay : UIScreenOrOverlayWithStats
{
	#region Unity Inspector variables
	public UIGrid RDedMsnCmpsThumbnailsGrid;
	public UIScrollView HorizontalPanel;
	public GameObject RDResultsRDedMsnCmpThumbnailEntryPrefab;
	
	public UILabel MissionComponentNameLabel;

	public UITexture MissionComponentDiagram;
	
	public UILabel ReliabilityDataMessageLabel;
	
	public ETRDResultsCurrRelBar ETRDResultsCurrRelBarScriptRef;

	public UILabel CurrentReliabilityLabel;
	public UILabel ReliabilityImprovementLabel;
	#endregion
	
	#region Private class variables
	/// <summary>
	/// Read by both graph overrides to fetch the selected component's reliability records.
	/// </summary>
	private string _currSelectedMsnCmpID;
	
	/// <summary>
	/// These lists are filled together by the R&amp;D call. SetNewSelectedMsnCmpID reads them with
	/// one shared index, so entry i of each must describe the same component.
	/// </summary>
	private List<MissionComponent> _RDedMissionComponents = new List<MissionComponent>();
	private List<float> _previousReliabilities = new List<float>();
	private List<float> _reliabilitiesAdjustedImprovements = new List<float>();
	
	/// <summary>
	/// Reset to zero on each selection, so every newly selected component counts up from its
	/// previous reliability.
	/// </summary>
	private float _animationTimerCounter;
	private const float ReliabilityAnimationDuration = 1.5f;
	
	private float _previousReliability;
	private float _reliabilityImprovement;
	#endregion
	
	#region Encapsulated variables
	public string CurrSelectedMsnCmpID { get { return _currSelectedMsnCmpID; } }
	#endregion
	
	#region MonoBehaviour functions
	public override void Initialize()
	{
		base.Initialize();
		
		SceneOrchestratorScriptRef.GetTopSceneBaseScreen(0).GetComponent<InGameBaseScreen>().SetValues( //center
			GameWorldScriptRef.GetCommonGameWorldOrUIString("END_SEASON"),
			GameWorldScriptRef.GetCommonGameWorldOrUIString("MSN_CMPS_RD_RESULTS"),
			false,
			false,
			true);

		List<float> prevReliabilitiesDummy = new List<float>();//required for the call, unused
		
		MissionComponentsManager.PerformRDProcessOnPlayerMsnCmps(GamePlayerScriptRef.Player,
		                                                         _previousReliabilities,
		                                                         prevReliabilitiesDummy,
		                                                         _reliabilitiesAdjustedImprovements,
		                                                         _RDedMissionComponents,
		                                                         GameWorldScriptRef.spmRandom);
		
		PopulateRDedMissionComponentsImages();
		
		// Needs at least one R&D'd component. With an empty list, indexing element 0 throws.
		SetNewSelectedMsnCmpID(_RDedMissionComponents[0].ID);
	}
	
	protected override void Update()
	{
		base.Update();
		
		// The first frame only records the start time, resets the scroll view and starts the
		// music. The reliability labels begin animating on later frames.
		if(_firstUpdateHasRan == false)
		{
			_firstUpdateHasRan = true;
			_firstUpdateRanTime = Time.time;
			
			HorizontalPanel.ResetPosition();

			AmbientMusicManagerScriptRef.PlayMusicRDResults();
		}
		else if(CurrentReliabilityLabel != null && ReliabilityImprovementLabel != null)
		{
			_animationTimerCounter += Time.deltaTime;
			// Example: 0.75 s into the 1.5 s animation gives 0.5. With a previous reliability of
			// 80 and an improvement of 4, the labels read "82.0" and "02.0". After 1.5 s the
			// fraction stays clamped at 1.
			float percentageTimePassed = Mathf.Clamp01(_animationTimerCounter / ReliabilityAnimationDuration);
			float resultReliability = percentageTimePassed * _reliabilityImprovement;
			
			CurrentReliabilityLabel.text = string.Format("{0:00.0}", _previousReliability + resultReliability);
			ReliabilityImprovementLabel.text = string.Format("{0:00.0}", resultReliability);
		}
	}
	
	protected override bool IsThereEnoughDataToDisplayGraphGOs()
	{
		List<float> reliabilityRecords = new List<float>();
		Int32 year0;
		Int32 monthOrQuarter0;
		
		GamePlayerScriptRef.Player.GetMissionComponentRecords(_currSelectedMsnCmpID,
		                                                      reliabilityRecords,
		                                                      MissionComponentsRecordKindT.MSN_CMPS_RECORD_RELIABILITY,
		                                                      out year0,
		                                                      out monthOrQuarter0);
		
		// At least four quarterly records are needed before the graph is shown.
		return reliabilityRecords.Count > 3;
	}
	
	protected override void ActivateGraphGOsOrNotEnoughDataLabels()
	{
		base.ActivateGraphGOsOrNotEnoughDataLabels();
		
		if(IsThereEnoughDataToDisplayGraphGOs())
		{
			ReliabilityDataMessageLabel.text = string.Empty;
		}
		else
		{
			ReliabilityDataMessageLabel.text = GameWorldScriptRef.GetCommonGameWorldOrUIString("NOT_ENOUGH_DATA_HISTORICAL_STATS");
		}
	}
	
	protected override void InitializeGraphsGOs()
	{
		List<float> reliabilityRecords = new List<float>();
		Int32 year0;
		Int32 quarter0;
		
		GamePlayerScriptRef.Player.GetMissionComponentRecords(_currSelectedMsnCmpID,
		                                                      reliabilityRecords,
		                                                      MissionComponentsRecordKindT.MSN_CMPS_RECORD_RELIABILITY,
		                                                      out year0,
		                                                      out quarter0);
		
		List<Vector2> reliabilityValues = new List<Vector2>();

		// Converts quarters to fractional years: quarter 3 of year Y starts at Y + 0.5, and each
		// later record adds 0.25.
		float currTimeS = year0 + (quarter0 - 1) * 0.25f;
		foreach (float reliability in reliabilityRecords)
		{
			reliabilityValues.Add(new Vector2(currTimeS, reliability));
			currTimeS = currTimeS + 0.25f;
		}
		
		StatsGraph reliabilityGraphScriptRef = GraphsGOs[0].GetComponent<StatsGraph>();
		reliabilityGraphScriptRef.Initialize(reliabilityValues, 3, 2, true, false);
	}
	#endregion
	
	#region Public API functions
	public void SetNewSelectedMsnCmpID(string msnCmpID)
	{
		_currSelectedMsnCmpID = msnCmpID;
		
		MissionComponentsManager missionComponentsManagerScriptRef = GameWorldScriptRef.MissionComponentsManagerRef;
		
		// An ID that is not in the list gives -1, and the indexing below would then throw.
		int index = _RDedMissionComponents.FindIndex(o => o.ID.Equals(msnCmpID));
		
		MissionComponentNameLabel.text = missionComponentsManagerScriptRef.GetMissionComponentName(msnCmpID);
		
		// The diagram is assigned in a callback, so it may appear after the labels and bar have
		// already updated.
		AssetsProviderScriptRef.GetRDResultsMissionComponentDiagram(msnCmpID, value =>
		                                                            {
			MissionComponentDiagram.mainTexture = (Texture)value;
		});

		float initialReliabilityWithRelTransfer = _RDedMissionComponents[index].InitialReliabilityWithRelTransfer;
		float previousReliability = _previousReliabilities[index];
		float currReliability = _RDedMissionComponents[index].CurrReliability;
		float materialMaxRDReliability = _RDedMissionComponents[index].MaxRDReliability;
		float materialMaxReliability = _RDedMissionComponents[index].MaxReliability;
		
		ETRDResultsCurrRelBarScriptRef.UpdateBarValues(initialReliabilityWithRelTransfer,
		                                               previousReliability,
		                                               currReliability,
		                                               materialMaxRDReliability,
		                                               materialMaxReliability);
		
		StartReliabilityAnimation(previousReliability, currReliability);
		
		ForceInitializeGraphsGOs();
	}
	#endregion
	
	#region Private functions
	private void StartReliabilityAnimation(float previousReliability, float currReliability)
	{
		_previousReliability = previousReliability;
		// The improvement is current minus previous reliability, and Update adds a growing
		// fraction of it to the previous value.
		_reliabilityImprovement = currReliability - previousReliability;
		
		_animationTimerCounter = 0;
	}
	
	private void PopulateRDedMissionComponentsImages()
	{
		RDedMsnCmpsThumbnailsGrid.Reposition();
		
		int msnCmpCount = _RDedMissionComponents.Count;
		for(int i = 0; i < msnCmpCount; ++i)
		{
			GameObject thumbnailEntry = InstantiateAndPositionThumbnailEntry(RDResultsRDedMsnCmpThumbnailEntryPrefab,
			                                                                 RDedMsnCmpsThumbnailsGrid,
			                                                                 HorizontalPanel);
			
			// Zero-padded names such as "002" and "010" sort alphabetically in creation order.
			thumbnailEntry.name = string.Format("{0:000}", i);
			
			ETRDResultsRDedMsnCmpThumbnailEntry thumbnailEntryScript = thumbnailEntry.GetComponent<ETRDResultsRDedMsnCmpThumbnailEntry>();
			
			AssetsProviderScriptRef.GetRDResultsMissionComponentThumbnail(_RDedMissionComponents[i].ID,
			                                                              result =>
			                                                              {
				thumbnailEntryScript.ThumbnailTexture.mainTexture = (Texture) result;
			});
			
			// Only the first entry starts checked, which matches the component selected at the end
			// of Initialize.
			thumbnailEntryScript.SetValues(_RDedMissionComponents[i].ID, this, i == 0);
		}
		
		// Repositioned again after all entries are added so the grid lays out the new children.
		RDedMsnCmpsThumbnailsGrid.Reposition();
		HorizontalPanel.ResetPosition();
	}
	#endregion
}
