/*
 * Handles clicks on a space center building on the world map. Start turns the inspector string
 * into the building type enum. OnClickCommon looks at construction mode and the building's state,
 * then shows an information popup, a yes/no offer to switch to construction mode, or the
 * construction menu. It returns true only when a normal click should go on. The Yes handlers close
 * the popup first, then change building state or mode.
 */
using UnityEngine;

public class WidgetEventReceiverWorldMap : WidgetEventReceiver 
{
	public WorldMapBaseScreenGameLogic WorldMapBaseScreenGameLogicScriptRef;
	/// <summary>
	/// Converted in Start into SpaceCenterBuildingType, so it must exactly match an enum member
	/// name.
	/// </summary>
	public string SpaceCenterBuildingTypeAsString;
	[HideInInspector]
	public SpaceComplexDataManager.SpaceCenterBuildingsType SpaceCenterBuildingType;

	private string _buildingName;

	protected override void Start()
	{
		base.Start();
		// Enum.Parse throws if the string matches no member name, so a misspelled string fails
		// here at start-up.
		SpaceCenterBuildingType = (SpaceComplexDataManager.SpaceCenterBuildingsType) System.Enum.Parse(typeof(SpaceComplexDataManager.SpaceCenterBuildingsType), SpaceCenterBuildingTypeAsString);
	}

	/// <summary>
	/// Returns true only outside construction mode for a building whose construction has begun and
	/// is not under way. Every other case shows a popup or the menu, or does nothing, and returns
	/// false.
	/// </summary>
	protected bool OnClickCommon(string buildingName)
	{
		_buildingName = buildingName;
		bool clickSelectionIsValid = false;
		Player player = GamePlayerScriptRef.Player;
		SpaceCenterBuildingState spaceCenterBuildingState = player.GetSpaceCenterBuildingState(SpaceCenterBuildingType);

		// In construction mode only NormalState and under-construction buildings are handled;
		// other states show nothing.
		if (WorldMapBaseScreenGameLogicScriptRef.IsInConstructionMode)
		{
			string messageForPopup = string.Empty;
			if (spaceCenterBuildingState.SpaceCenterBuildingsState == SpaceCenterBuildingState.SpaceCenterBuildingStateT.NormalState)
			{
				//checking if maximum state index number has not been reached thus avoiding out of bounds exception
				if (GameWorldScriptRef.SpaceComplexDataManagerRef.GetMaxStateIndexNumber(SpaceCenterBuildingType) == spaceCenterBuildingState.CurrentStateIndexNumber)
				{
					// At the maximum state index there is no next state, so only an information
					// popup is shown.
					messageForPopup = GameWorldScriptRef.GetCommonGameWorldOrUIString("BUILDING_CANNOT_BE_FURTHER_UPGRADED");
					SceneOrchestratorScriptRef.AddMessagePopUpOKSmallOverlayToBaseScreen("BaseScreens/InGameBaseScreen", GameWorldScriptRef.GetCommonGameWorldOrUIString("INFORMATION"), messageForPopup, OnGenericOKButtonClicked, true);
				}
				else
				{
					// Below the maximum, the menu can read costs for the next index.
					SetupAndDisplayWorldMapConstructionMenuOverlay(spaceCenterBuildingState, player);
				}
			}
			else if (spaceCenterBuildingState.IsUnderConstruction())
			{
				// Tells how many seasons are left before the building moves to its next state.
				messageForPopup = GameWorldScriptRef.GetCommonGameWorldOrUIString("BUILDING_UNDER_CONSTRUCTION_WILL_FINISH") + " " + spaceCenterBuildingState.SeasonsRemainingBeforeMovingToNextState.ToString() + " " + GameWorldScriptRef.GetCommonGameWorldOrUIString("SEASON_S") + ".";
				SceneOrchestratorScriptRef.AddMessagePopUpOKSmallOverlayToBaseScreen("BaseScreens/InGameBaseScreen", GameWorldScriptRef.GetCommonGameWorldOrUIString("INFORMATION"), messageForPopup, OnGenericOKButtonClicked, true);
			}
		}
		else
		{
			if (spaceCenterBuildingState.ConstructionHasNotBegunYet())
			{
				// Yes switches to construction mode and opens the menu right away.
				SceneOrchestratorScriptRef.AddMessagePopUpTwoOptionsYesNoSmallOverlayToBaseScreen("BaseScreens/InGameBaseScreen", GameWorldScriptRef.GetCommonGameWorldOrUIString("INFORMATION"), GameWorldScriptRef.GetCommonGameWorldOrUIString("BUILDING_NOT_CONSTRUCTED_SWITCH_TO_CONSTRUCTION_MODE"), GameWorldScriptRef, OnSwitchToConstructionModeYesButtonClicked, OnSwitchToConstructionModeNoButtonClicked, true, false);
			}
			else if (spaceCenterBuildingState.IsUnderConstruction())
			{
				int numSeasonsLeft = spaceCenterBuildingState.SeasonsRemainingBeforeMovingToNextState;
				SceneOrchestratorScriptRef.AddMessagePopUpOKSmallOverlayToBaseScreen("BaseScreens/InGameBaseScreen", GameWorldScriptRef.GetCommonGameWorldOrUIString("INFORMATION"), GameWorldScriptRef.GetCommonGameWorldOrUIString("BUILDING_WILL_BE_UNDER_CONSTRUCTION") + " " + numSeasonsLeft.ToString() + " " + GameWorldScriptRef.GetCommonGameWorldOrUIString("SEASON_S") + ". " + GameWorldScriptRef.GetCommonGameWorldOrUIString("WAIT_CONSTRUCTION_PROCESS_OVER"), OnGenericOKButtonClicked, true);
			}
			else
			{
				// This is the only path that returns true.
				clickSelectionIsValid = true;
			}
		}

		return clickSelectionIsValid;
	}

	/// <summary>
	/// Costs and duration are read at the current state index, and the next maintenance cost at
	/// index + 1. For example, at index 2 the current maintenance comes from 2, the next from 3,
	/// and cost and duration from 2. The label reads BUILD at index 0 and UPGRADE otherwise.
	/// </summary>
	private void SetupAndDisplayWorldMapConstructionMenuOverlay(SpaceCenterBuildingState spaceCenterBuildingState, Player player)
	{
		string description = SpaceComplexDataManager.GetSpaceCenterDescriptionAndConstructionOrUpgradeBenefits(GameWorldScriptRef, SpaceCenterBuildingType, spaceCenterBuildingState.CurrentStateIndexNumber, GameWorldScriptRef.SpaceComplexDataManagerRef, player.SpaceAgency);
		int maintenanceCostSeasonCurrent = GameWorldScriptRef.SpaceComplexDataManagerRef.GetMaintenanceCosts(SpaceCenterBuildingType, spaceCenterBuildingState.CurrentStateIndexNumber);
		int maintenanceCostSeasonNext =  GameWorldScriptRef.SpaceComplexDataManagerRef.GetMaintenanceCosts(SpaceCenterBuildingType, spaceCenterBuildingState.CurrentStateIndexNumber + 1);
		int constructionUpgradeCommonCost = GameWorldScriptRef.SpaceComplexDataManagerRef.GetConstructionAndUpgradeCosts(SpaceCenterBuildingType, spaceCenterBuildingState.CurrentStateIndexNumber);
		int constructionUpgradeDuration =  GameWorldScriptRef.SpaceComplexDataManagerRef.GetNumSeasonsForConstructionAndUpgrading(SpaceCenterBuildingType, spaceCenterBuildingState.CurrentStateIndexNumber);
		string constructionUpgradeLabelText =  (spaceCenterBuildingState.CurrentStateIndexNumber == 0) ? GameWorldScriptRef.GetCommonGameWorldOrUIString("BUILD") : GameWorldScriptRef.GetCommonGameWorldOrUIString("UPGRADE");
		// The same lookup as constructionUpgradeCommonCost, passed separately for the slider.
		int constructionUpgradeCostForSlider = GameWorldScriptRef.SpaceComplexDataManagerRef.GetConstructionAndUpgradeCosts(SpaceCenterBuildingType, spaceCenterBuildingState.CurrentStateIndexNumber);		

		SceneOrchestratorScriptRef.AddWorldMapConstructionMenuOverlay(SpaceComplexDataManager.SpaceCenterBuildingTypeToString(GameWorldScriptRef, GamePlayerScriptRef.Player.SpaceAgency, SpaceCenterBuildingType),
		                                                              description, maintenanceCostSeasonCurrent,
		                                                              maintenanceCostSeasonNext,
		                                                              constructionUpgradeLabelText + " " + GameWorldScriptRef.GetCommonGameWorldOrUIString("FOR") + " " + StringsFormatter.GetMoneyFormattedStringOneDecimalPlace(constructionUpgradeCommonCost) + "" +
		                                                              " - " + constructionUpgradeDuration.ToString() + " " + GameWorldScriptRef.GetCommonGameWorldOrUIString("SEASON_S"),
		                                                              WorldMapBaseScreenGameLogicScriptRef, SpaceCenterBuildingType, constructionUpgradeCostForSlider, 
		                                                              constructionUpgradeDuration, spaceCenterBuildingState.CurrentStateIndexNumber, player.Funds, GameWorldScriptRef);
	}

	/// <summary>
	/// The building state is read before the popup is removed, and the season count comes from its
	/// current index.
	/// </summary>
	private void OnNotYetConstructedOKButtonClicked()
	{
		SpaceCenterBuildingState spaceCenterBuildingState = GamePlayerScriptRef.Player.GetSpaceCenterBuildingState(SpaceCenterBuildingType);
		SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
		string messageForPopup = GameWorldScriptRef.GetCommonGameWorldOrUIString("BEGIN_CONSTRUCTION_PROCESS_CONFIRMATION") + " " + GameWorldScriptRef.SpaceComplexDataManagerRef.GetNumSeasonsForConstructionAndUpgrading(SpaceCenterBuildingType, spaceCenterBuildingState.CurrentStateIndexNumber) + " " + GameWorldScriptRef.GetCommonGameWorldOrUIString("SEASON_S") + ".";
		SceneOrchestratorScriptRef.AddMessagePopUpTwoOptionsYesNoSmallOverlayToBaseScreen("BaseScreens/InGameBaseScreen", GameWorldScriptRef.GetCommonGameWorldOrUIString("CONFIRMATION"), messageForPopup, GameWorldScriptRef, OnBeginConstructionYesButtonClicked, OnBeginConstructionNoButtonClicked, true, false);
	}

	private void OnBeginConstructionYesButtonClicked()
	{
		SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
		// The building is moved to InConstructionOrUpgrading before the map is redrawn, so the
		// redraw shows the new state.
		GamePlayerScriptRef.Player.SetSpaceCenterBuildingState(SpaceCenterBuildingType, SpaceCenterBuildingState.SpaceCenterBuildingStateT.InConstructionOrUpgrading, GameWorldScriptRef.SpaceComplexDataManagerRef);
		WorldMapBaseScreenGameLogicScriptRef.UpdateSpaceCenterWorldMap();
	}

	private void OnBeginConstructionNoButtonClicked()
	{
		SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
	}

	/// <summary>
	/// The confirmation text gives the season count and cost at the current state index.
	/// </summary>
	private void OnNotYetUpgradedOKButtonClicked()
	{
		SpaceCenterBuildingState spaceCenterBuildingState = GamePlayerScriptRef.Player.GetSpaceCenterBuildingState(SpaceCenterBuildingType);
		int numSeasonsForUpgrade = GameWorldScriptRef.SpaceComplexDataManagerRef.GetNumSeasonsForConstructionAndUpgrading(SpaceCenterBuildingType, spaceCenterBuildingState.CurrentStateIndexNumber);
		int upgradeCost = GameWorldScriptRef.SpaceComplexDataManagerRef.GetConstructionAndUpgradeCosts(SpaceCenterBuildingType, spaceCenterBuildingState.CurrentStateIndexNumber);
		SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
		string messageForPopup = GameWorldScriptRef.GetCommonGameWorldOrUIString("BUILDING_UPGRADE_CONFIRMATION") + " " + numSeasonsForUpgrade.ToString() + " " + GameWorldScriptRef.GetCommonGameWorldOrUIString("SEASON_S") + " " + GameWorldScriptRef.GetCommonGameWorldOrUIString("AND_WILL_COST") + " " + StringsFormatter.GetMoneyFormattedStringOneDecimalPlace(upgradeCost);
		SceneOrchestratorScriptRef.AddMessagePopUpTwoOptionsYesNoSmallOverlayToBaseScreen("BaseScreens/InGameBaseScreen", GameWorldScriptRef.GetCommonGameWorldOrUIString("CONFIRMATION"), messageForPopup, GameWorldScriptRef, OnBeginUpgradeYesButtonClicked, OnBeginUpgradeNoButtonClicked, true, false);
	}

	private void OnBeginUpgradeYesButtonClicked()
	{
		SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
		GamePlayerScriptRef.Player.SetSpaceCenterBuildingState(SpaceCenterBuildingType, SpaceCenterBuildingState.SpaceCenterBuildingStateT.InConstructionOrUpgrading, GameWorldScriptRef.SpaceComplexDataManagerRef);
		WorldMapBaseScreenGameLogicScriptRef.UpdateSpaceCenterWorldMap();
	}

	private void OnBeginUpgradeNoButtonClicked()
	{
		SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
	}

	private void OnSwitchToConstructionModeYesButtonClicked()
	{
		SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
		// The flag is set before the menu opens, so later clicks on buildings take the
		// construction-mode path.
		WorldMapBaseScreenGameLogicScriptRef.IsInConstructionMode = true;
		Player player = GamePlayerScriptRef.Player;
		SetupAndDisplayWorldMapConstructionMenuOverlay(player.GetSpaceCenterBuildingState(SpaceCenterBuildingType), player);
	}

	private void OnSwitchToConstructionModeNoButtonClicked()
	{
		SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
	}


	/// <summary>
	/// Shared by the information popups that only need closing.
	/// </summary>
	private void OnGenericOKButtonClicked()
	{
		SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
	}
}
