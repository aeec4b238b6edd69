/*
 * Drives one mission configuration row in the programs overlay's right panel. SetValues fills the
 * row's name, penalty and accomplished labels and starts loading its thumbnail. The owning overlay
 * then assigns an availability state, and the state setter recolours the thumbnail border. On
 * click, the row opens the configuration overlay, asks the owning overlay for a confirmation
 * popup, or shows an explanatory popup whose OK closes the topmost overlay.
 */
using System;

using UnityEngine;

public class HQPgmsMsnCnfgEntry : HQRightHandPanelEntry
{
	/// <summary>
	/// HQPgmsOverlay.PopulateMissionConfigurations picks one of these values for each row. The
	/// numeric values also serve as indices into NameLabelHighlightColour.
	/// </summary>
	public enum MsnCnfgEntryStateKindT
	{
		UNAVAILABLE_DUE_TO_UNOPENED_PGM_CTG_CANNOT_BE_OPENED 	= 0,
		AVAILABLE_PROGRAM_ALREADY_OPENED 						= 1,
		UNAVAILABLE_DUE_TO_MISSING_STRICT_GOALS 				= 2,
		UNAVAILABLE_DUE_TO_UNOPENED_PGMCTG_CAN_BE_OPENED		= 3,
		UNAVAILABLE_DUE_TO_UNOPENED_PROGRAM_CANNOT_BE_OPENED	= 4
	};
	
	public UILabel MissionSuccessfulLabel;
	public UILabel PenaltyLabel;
	private int programCost;
	/// <summary>
	/// Indexed by MsnCnfgEntryStateKindT, so it needs at least five colours, ordered by the enum
	/// values.
	/// </summary>
	public Color[] NameLabelHighlightColour;
	
	private MsnCnfgEntryStateKindT _msnCnfgEntryState;
	
	#region Properties
	
	public MsnCnfgEntryStateKindT MsnCnfgEntryState
	{	
		get { return _msnCnfgEntryState; }
		set 
		{
			_msnCnfgEntryState = value;
			// Assigning a state is enough to recolour the border; for example,
			// AVAILABLE_PROGRAM_ALREADY_OPENED uses NameLabelHighlightColour[1].
			ThumbnailBorder.color = NameLabelHighlightColour[(int)value];
		}
	}
	
	#endregion
	
	#region Interface
	
	/// <summary>
	/// Stores the identifiers that OnClick and HQPgmsMsnCnfgInfoButtonER read later, and the owning
	/// overlay that is used for the confirmation popup.
	/// </summary>
	public void SetValues(SolarSystemElementsKindT solarSystemElementKind, string pgmCtgID, string pgmID, int msnCnfgID, HQPgmsOverlay hqPgmsOverlay, string msnCnfgName, Player player, GameWorld gameWorld, MissionsConfigurationsManager missionsConfigurationsManager, AssetsProvider assetsProvider)
	{
		_solarSystemElementKind = solarSystemElementKind;
		_pgmCtgID = pgmCtgID;
		_pgmID = pgmID;
		_msnCnfgID = msnCnfgID;
		
		_hqInitiateManageProgramsOverlays = hqPgmsOverlay;
		
		NameLabel.text = msnCnfgName;
		
		bool playerHasPenalties = missionsConfigurationsManager.PlayerHasPenaltiesForIncompleteGoals(player, _pgmCtgID, _pgmID, _msnCnfgID);
		PenaltyLabel.text = gameWorld.GetCommonGameWorldOrUIString("RELIABILITY_PENALTY") + " " + (playerHasPenalties ? gameWorld.GetCommonGameWorldOrUIString("YES") : gameWorld.GetCommonGameWorldOrUIString("NO"));
		
		// Accomplished means the player has at least one successful run of this exact category,
		// program and configuration index. The YES or NO text is prefixed with an NGUI colour tag
		// chosen by that result.
		bool playerHasAccomplishedMission = player.GetNumberOfTimesMissionSuccessful(_pgmCtgID, _pgmID, _msnCnfgID) > 0;
		MissionSuccessfulLabel.text = gameWorld.GetCommonGameWorldOrUIString("ACCOMPLISHED") + " " + (playerHasAccomplishedMission ? "[00FF00]" + gameWorld.GetCommonGameWorldOrUIString("YES") : "[FF0000]" + gameWorld.GetCommonGameWorldOrUIString("NO"));
				
		// The texture is set in a callback, whenever the assets provider delivers it.
		assetsProvider.GetMissionConfigurationTexture(pgmCtgID, pgmID, msnCnfgID, delegate(UnityEngine.Object value)
		{
			ThumbnailImage.GetComponent<UITexture>().mainTexture = (Texture)value;
		});
	}
	
	#endregion
	
	/// <summary>
	/// Branches on the state set by the owning overlay. Only AVAILABLE_PROGRAM_ALREADY_OPENED falls
	/// through to the final branch, which opens the configuration overlay for this entry.
	/// </summary>
	protected virtual void OnClick()
	{
		if(MsnCnfgEntryState == MsnCnfgEntryStateKindT.UNAVAILABLE_DUE_TO_UNOPENED_PGMCTG_CAN_BE_OPENED)
		{
			// True when the program has exactly one mission configuration; this flag is passed to
			// the overlay's confirmation popup.
			bool isProgramInCategory = (GameWorldScriptRef.MissionsConfigurationsManagerRef.GetNumberOfMissionsConfigurations(_pgmCtgID, _pgmID) == 1);
			_hqInitiateManageProgramsOverlays.ShowMsnCnfgConfirmationPopup(_pgmCtgID, _pgmID, isProgramInCategory);
			
		}
		else if(MsnCnfgEntryState == MsnCnfgEntryStateKindT.UNAVAILABLE_DUE_TO_MISSING_STRICT_GOALS)
		{
			SceneOrchestratorScriptRef.AddMessagePopUpOKSmallOverlayToBaseScreen("BaseScreens/InGameBaseScreen",
			                                                                               GameWorldScriptRef.GetCommonGameWorldOrUIString("INFORMATION"),
			                                                                               "This mission configuration cannot be accesed due to missing goals.",
			                                                                               this.OnPopupOKButtonClicked, false);
		}
		else if(MsnCnfgEntryState == MsnCnfgEntryStateKindT.UNAVAILABLE_DUE_TO_UNOPENED_PROGRAM_CANNOT_BE_OPENED)
		{
			SceneOrchestratorScriptRef.AddMessagePopUpOKSmallOverlayToBaseScreen("BaseScreens/InGameBaseScreen",
			                                                                               GameWorldScriptRef.GetCommonGameWorldOrUIString("INFORMATION"),
			                                                                               GameWorldScriptRef.GetCommonGameWorldOrUIString("MSN_CNFGS_CANNOT_BE_OPENED_PGM_MISSING_GOALS"),
			                                                                               this.OnPopupOKButtonClicked, false);
		}
		else if(MsnCnfgEntryState == MsnCnfgEntryStateKindT.UNAVAILABLE_DUE_TO_UNOPENED_PGM_CTG_CANNOT_BE_OPENED)
		{
			SceneOrchestratorScriptRef.AddMessagePopUpOKSmallOverlayToBaseScreen("BaseScreens/InGameBaseScreen",
			                                                                               GameWorldScriptRef.GetCommonGameWorldOrUIString("INFORMATION"),
			                                                                               GameWorldScriptRef.GetCommonGameWorldOrUIString("MSN_CNFGS_CANNOT_BE_OPENED_PGM_CTG_MISSING_GOALS"),
			                                                                               this.OnPopupOKButtonClicked, false);
		}
		else
		{
			SceneOrchestratorScriptRef.AddHQMsnCnfgsOrRDMsnCmpsOverlayToBaseScreen(_solarSystemElementKind, _pgmCtgID, _pgmID, _msnCnfgID, GamePlayerScriptRef.Player, 1);
		}		
	}
	
	private void OnPopupOKButtonClicked()
	{	
		SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
	}
}
