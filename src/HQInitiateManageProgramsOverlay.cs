/*
 * Runs the flow for opening a program from a headquarters overlay. It first works out two costs
 * and stores them in fields: the opening cost with deductions plus the creation cost of required
 * mission components the player lacks, and the maintenance cost. It then picks one popup: not
 * enough funds, maximum capacity reached, or a yes/no confirmation. OpenProgramButtonClicked uses
 * the selection already stored, while ShowMsnCnfgConfirmationPopup stores the given IDs first and
 * words its popups around a mission configuration. A Yes opens the program at the stored cost, and
 * the OK on the success popup opens the mission configuration overlay.
 */
using UnityEngine;
using System.Collections.Generic;

public class HQInitiateManageProgramsOverlay : UIScreenOrOverlay 
{
	public UILabel LeftPanelTitleLabel;
	public UILabel RightPanelTitleLabel;
	public UIScrollBar RightVerticalPanelScrollBar;
	/// <summary>
	/// The previous/next buttons are toggled together by
	/// UpdateLeftPanelPreviousNextSelectedElementButtons.
	/// </summary>
	public GameObject LeftPanelPreviousSelectedElementButton;
	public GameObject LeftPanelNextSelectedElementButton;

	/// <summary>
	/// These are set at the start of each opening flow and read later by popup texts and the Yes
	/// handler. Nothing recomputes them between showing the confirmation and the Yes click, so the
	/// amount charged is the amount displayed.
	/// </summary>
	protected float _popupsProgramCost;
	protected float _popupsMaintenanceCost;
	
	/// <summary>
	/// The defaults (undefined kind, empty IDs) mean nothing is selected. The three IDs are passed
	/// on when the mission configuration overlay opens.
	/// </summary>
	protected SolarSystemElementsKindT _selectedSolarSystemElementKind = SolarSystemElementsKindT.SOLAR_SYSTEM_ELEMENT_UNDEFINED;
	protected string _selectedPgmCtgID = string.Empty;
	protected string _selectedPgmID = string.Empty;

	public SolarSystemElementsKindT SelectedSolarSystemElementKind { get { return _selectedSolarSystemElementKind; } }
	public string SelectedPgmCtgID { get { return _selectedPgmCtgID; } }
	public string SelectedPgmID { get { return _selectedPgmID; } }

	/// <summary>
	/// Both buttons are shown only when there are at least two items; with 0 or 1 item both are
	/// hidden.
	/// </summary>
	protected void UpdateLeftPanelPreviousNextSelectedElementButtons(int numItemsLeftPanel)
	{
		LeftPanelPreviousSelectedElementButton.SetActive(numItemsLeftPanel > 1);
		LeftPanelNextSelectedElementButton.SetActive(numItemsLeftPanel > 1);
	}

	/// <summary>
	/// The funds check comes before the capacity check. So with funds 100 and a cost of 120, the
	/// funds popup is shown even if capacity is also full.
	/// </summary>
	public void OpenProgramButtonClicked()
	{
		ProgramsManager pm = GameWorldScriptRef.ProgramsManagerRef;
		MissionComponentsManager mcm = GameWorldScriptRef.MissionComponentsManagerRef;
		float exceedingProgramCost;
		//update _popupsProgramCost with all the infos. However, exceeding funds will be filled and return after this call.
		_popupsProgramCost = pm.GetProgramOpeningCostWithDeductions(SelectedPgmCtgID, SelectedPgmID, GamePlayerScriptRef.Player, out exceedingProgramCost) + GetExtraCostForMsnCmpsCreation();
		//update _popupsMaintenanceCost with all the infos
		_popupsMaintenanceCost = pm.GetProgramMaintenanceCostIncludingMissionComponents(SelectedPgmCtgID, SelectedPgmID, mcm);
		Player player = GamePlayerScriptRef.Player;

		//if programs is too big for available funds
		if (player.Funds < _popupsProgramCost)
		{
			// The comparison is strict, so funds exactly equal to the cost pass on to the capacity
			// check.
			ShowNotEnoughFundsPopup();
		}
		else if (!player.CanOpenNewProgramWithoutExceedingMaxCapacity(GameWorldScriptRef.SpaceComplexDataManagerRef))
		{
			// The OK callback only removes this popup; no state changes.
			SceneOrchestratorScriptRef.AddMessagePopUpOKSmallOverlayToBaseScreen("BaseScreens/InGameBaseScreen",
			                                                                     GameWorldScriptRef.GetCommonGameWorldOrUIString("INFORMATION"),
			                                                                     GameWorldScriptRef.GetCommonGameWorldOrUIString("MAX_CAPACITY_UPGRADE_HQ"),
			                                                                     OnOpenedProgramsMaxCapacityReachedPopupOKButtonClicked, false);
		}
		else
		{
			ShowOpenProgramConfirmationPopup();
		}
	}

	/// <summary>
	/// Adds up CreationCost for each required mission component ID the player does not hold yet.
	/// For example, with required A (owned), B (cost 5) and C (cost 3), the result is 8. An empty
	/// list gives 0, and an ID listed twice and not owned is counted twice.
	/// </summary>
	private float GetExtraCostForMsnCmpsCreation()
	{
		float extraCost = 0;
		Player player = GamePlayerScriptRef.Player;
		MissionComponentsManager mcm = GameWorldScriptRef.MissionComponentsManagerRef;
		ProgramsManager pm = GameWorldScriptRef.ProgramsManagerRef;
		List<string> reqUniqueMsnCmpsIDs = pm.GetProgramReqMissionComponentsIDs(SelectedPgmCtgID, SelectedPgmID);
		foreach (string reqUniqueMsnCmpID in reqUniqueMsnCmpsIDs)
		{
			//if msn cmps is not already created
			if (!player.HasMissionComponent(reqUniqueMsnCmpID))
			{
				//get missionComponent entry
				MissionComponent reqMissionComponent = mcm.GetMissionComponent(reqUniqueMsnCmpID);
				extraCost += reqMissionComponent.CreationCost;
			}
		}

		return extraCost;
	}

	private void OnOpenedProgramsMaxCapacityReachedPopupOKButtonClicked()
	{
		SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
	}

	/// <summary>
	/// The IDs are stored before the cost calls because SelectedPgmCtgID, SelectedPgmID and
	/// GetExtraCostForMsnCmpsCreation read the fields. The new selection stays in place even when
	/// the funds or capacity check fails.
	/// </summary>
	public void ShowMsnCnfgConfirmationPopup(string selectedPgmCtgID, string selectedPgmID, bool programHasSingleMsnCnfg)
	{
		Player player = GamePlayerScriptRef.Player;
		_selectedPgmCtgID = selectedPgmCtgID;
		_selectedPgmID = selectedPgmID;
		ProgramsManager pm = GameWorldScriptRef.ProgramsManagerRef;
		MissionComponentsManager mcm = GameWorldScriptRef.MissionComponentsManagerRef;
		float exceedingProgramCost;
		_popupsProgramCost = pm.GetProgramOpeningCostWithDeductions(SelectedPgmCtgID, SelectedPgmID, GamePlayerScriptRef.Player, out exceedingProgramCost) + GetExtraCostForMsnCmpsCreation();
		_popupsMaintenanceCost = pm.GetProgramMaintenanceCostIncludingMissionComponents(SelectedPgmCtgID, SelectedPgmID, mcm);

		//if programs is too big for available funds
		if (player.Funds < _popupsProgramCost)
		{
			// The flag picks the message prefix in both this popup and the confirmation popup.
			NotEnoughFundsToOpenProgramPopup(programHasSingleMsnCnfg);
		}
		else if (!player.CanOpenNewProgramWithoutExceedingMaxCapacity(GameWorldScriptRef.SpaceComplexDataManagerRef))
		{
			SceneOrchestratorScriptRef.AddMessagePopUpOKSmallOverlayToBaseScreen("BaseScreens/InGameBaseScreen",
			                                                                     GameWorldScriptRef.GetCommonGameWorldOrUIString("INFORMATION"),
			                                                                     GameWorldScriptRef.GetCommonGameWorldOrUIString("MAX_CAPACITY_UPGRADE_HQ"),
			                                                                     OnOpenedProgramsMaxCapacityReachedPopupOKButtonClicked, false);
		}
		else
		{
			OpenProgramConfirmationPopup(programHasSingleMsnCnfg);
		}
	}
	
	/// <summary>
	/// The message is the chosen prefix, a space, the NOT_ENOUGH_FUNDS string, then the cost in
	/// parentheses followed by a period.
	/// </summary>
	private void NotEnoughFundsToOpenProgramPopup(bool programHasSingleMsnCnfg)
	{
		string messageForPopup = string.Empty;
		if (programHasSingleMsnCnfg)
		{
			messageForPopup = GameWorldScriptRef.GetCommonGameWorldOrUIString("SELECTED_PROGRAM_SINGLE_MSNCNFG");
		}
		else
		{
			messageForPopup = GameWorldScriptRef.GetCommonGameWorldOrUIString("PROGRAM_CONTAINS_SELECTED_MSNCNFG");
		}
		
		SceneOrchestratorScriptRef.AddMessagePopUpOKSmallOverlayToBaseScreen("BaseScreens/InGameBaseScreen",
		                                                                     GameWorldScriptRef.GetCommonGameWorldOrUIString("INFORMATION"),
		                                                                     messageForPopup + " " + GameWorldScriptRef.GetCommonGameWorldOrUIString("NOT_ENOUGH_FUNDS")
		                                                                     + "(" + StringsFormatter.GetMoneyFormattedStringOneDecimalPlace(_popupsProgramCost) + ").", OnInformationPopupOKButtonClicked, false);
	}
	
	private void OnInformationPopupOKButtonClicked()
	{
		SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
	}

	/// <summary>
	/// The message adds the opening cost as a question and, on a new line, the maintenance cost per
	/// season. Yes and No use the same handlers as ShowOpenProgramConfirmationPopup.
	/// </summary>
	private void OpenProgramConfirmationPopup(bool programHasSingleMsnCnfg)
	{
		string messageForPopup = string.Empty;
		if (programHasSingleMsnCnfg)
		{
			messageForPopup = GameWorldScriptRef.GetCommonGameWorldOrUIString("SELECTED_PROGRAM_SINGLE_MSNCNFG");
		}
		else
		{
			messageForPopup = GameWorldScriptRef.GetCommonGameWorldOrUIString("PROGRAM_CONTAINS_SELECTED_MSNCNFG");
		}

		messageForPopup += " " + GameWorldScriptRef.GetCommonGameWorldOrUIString("DO_YOU_WANT_TO_OPEN_IT") + " " +
			StringsFormatter.GetMoneyFormattedStringOneDecimalPlace(_popupsProgramCost) + "?\n" + GameWorldScriptRef.GetCommonGameWorldOrUIString("MAINTENANCE_COST_WILL_BE") + " " +
			StringsFormatter.GetMoneyFormattedStringOneDecimalPlace(_popupsMaintenanceCost) + GameWorldScriptRef.GetCommonGameWorldOrUIString("PER_SEASON");
		
		SceneOrchestratorScriptRef.AddMessagePopUpTwoOptionsYesNoSmallOverlayToBaseScreen("BaseScreens/InGameBaseScreen",
		                                                                                  GameWorldScriptRef.GetCommonGameWorldOrUIString("INFORMATION"),
		                                                                                  messageForPopup, GameWorldScriptRef, OnOpenProgramConfirmationPopupYesButtonClicked, 
		                                                                                  OnOpenProgramConfirmationPopupNoButtonClicked, true, false);
	}

	/// <summary>
	/// This reads _popupsProgramCost, so a cost computation must have run before it is called.
	/// </summary>
	public void ShowNotEnoughFundsPopup()
	{
		SceneOrchestratorScriptRef.AddMessagePopUpOKSmallOverlayToBaseScreen("BaseScreens/InGameBaseScreen",
		                                                                     GameWorldScriptRef.GetCommonGameWorldOrUIString("INFORMATION"),
		                                                                     GameWorldScriptRef.GetCommonGameWorldOrUIString("NOT_ENOUGH_FUNDS_PGM_OPENING_COST") + " " +
		                                                                     StringsFormatter.GetMoneyFormattedStringOneDecimalPlace(_popupsProgramCost) + ".", OnNotEnoughFundsPopupOKButtonClicked, false);
	}

	private void OnNotEnoughFundsPopupOKButtonClicked()
	{
		SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
	}

	/// <summary>
	/// Like ShowNotEnoughFundsPopup, this shows the stored _popupsProgramCost, so it must follow a
	/// cost computation.
	/// </summary>
	public void ShowOpenProgramConfirmationPopup()
	{
		SceneOrchestratorScriptRef.AddMessagePopUpTwoOptionsYesNoSmallOverlayToBaseScreen("BaseScreens/InGameBaseScreen",
		                                                                                  GameWorldScriptRef.GetCommonGameWorldOrUIString("CONFIRMATION"),
		                                                                                  GameWorldScriptRef.GetCommonGameWorldOrUIString("DO_YOU_WANT_TO_OPEN_THIS_PGM") +
		                                                                                  StringsFormatter.GetMoneyFormattedStringOneDecimalPlace(_popupsProgramCost) + "?", GameWorldScriptRef,
		                                                                                  OnOpenProgramConfirmationPopupYesButtonClicked, OnOpenProgramConfirmationPopupNoButtonClicked, true, false);
	}

	private void OnOpenProgramConfirmationPopupYesButtonClicked()
	{
		//remove topmost overlay (the message popup yes/no itself)
		SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
		// The popup is removed first so that the success popup added below becomes the topmost
		// overlay. The stored cost, the same value the player confirmed, is passed on together
		// with the selected IDs.
		GamePlayerScriptRef.Player.OpenProgramAndAddMissionComponents(_popupsProgramCost, SelectedPgmCtgID, SelectedPgmID,
		                                                              GameWorldScriptRef.MissionComponentsManagerRef, GameWorldScriptRef.ProgramsManagerRef);
		// The OK on this popup goes to OnPgmSuccessfullyOpenedOKButtonClicked, which continues to
		// mission configuration.
		SceneOrchestratorScriptRef.AddMessagePopUpOKSmallOverlayToBaseScreen("BaseScreens/InGameBaseScreen",
		                                                                     GameWorldScriptRef.GetCommonGameWorldOrUIString("INFORMATION"),
		                                                                     GameWorldScriptRef.GetCommonGameWorldOrUIString("PROGRAM_SUCCESSFULLY_OPENED"),
		                                                                     OnPgmSuccessfullyOpenedOKButtonClicked, false);
	}

	private void OnOpenProgramConfirmationPopupNoButtonClicked()
	{
		SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
	}

	/// <summary>
	/// The stored kind and IDs are passed through, together with the fixed values 0 and 1.
	/// </summary>
	private void OnPgmSuccessfullyOpenedOKButtonClicked()
	{
		//remove topmost overlay (the message popup OK)
		SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
		//open Mission Configuration overlay
		SceneOrchestratorScriptRef.AddHQMsnCnfgsOverlayToBaseScreen(_selectedSolarSystemElementKind, _selectedPgmCtgID, _selectedPgmID, 0, 1);
	}
}
