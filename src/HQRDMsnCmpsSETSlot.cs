using UnityEngine;

/// <summary>
/// One research slot for the selected component; it is either empty or shows an assigned SET
/// employee with skill and competency.
/// </summary>
public class HQRDMsnCmpsSETSlot: UIScreenOrOverlay
{
	// From inspector
	public UITexture		SETEmployeePortrait;
	public UITexture		SETSkillImage;
	public UILabel			SETEmployeeNameLabel;
	public UILabel			SETSkillCompetencyValueLabel;
	
	// Local variables
	private int							_slotID;
	private bool						_isEmpty;
	private int							_SETEmployeeID;
	private int							_setSkillSkillIndex;
	
	private string						_missionComponentID;
	private AssignmentSlotsOverlay		_assignmentSlotsOverlay;
	
	//----------------------------------------------------------------
	public int SlotID
	{ get { return _slotID; }}
	#region SlotID
	#endregion // SlotID
	
	//----------------------------------------------------------------
	public int SETEmployeeID
	{ get { return _SETEmployeeID; }}
	#region SETEmployeeID
	#endregion // SETEmployeeID
	
	//----------------------------------------------------------------
	public AssignmentSlotsOverlay AssignmentSlotsOverlay
	{ get { return _assignmentSlotsOverlay; }}
	#region AssignmentSlotsOverlay
	#endregion // AssignmentSlotsOverlay
	
	//----------------------------------------------------------------
	public void SetValues(
		int slotID,
		bool isEmpty,
		int setEmployeeID,
		int setEmployeeGlobalID,
		string setEmployeeName,
		float setSkillCompetency,
		string missionComponentID,
		int msnCmpAssociatedSETSkillIndex,
		AssignmentSlotsOverlay assignmentSlotsOverlay,
		Employee employee,
		PersonnelManager.EmployeeTypeT employeeType)
	{
		// SlotID and SETEmployeeID are read again by the remove button when it asks the overlay to
		// clear this slot.
		_slotID = slotID;
		_isEmpty = isEmpty;
		_SETEmployeeID = setEmployeeID;
		
		SETEmployeeNameLabel.text = setEmployeeName;
		
		// Update images and texts
		_setSkillSkillIndex = msnCmpAssociatedSETSkillIndex;
		// A competency of zero or less shows no text, which is how the empty slot is drawn.
		SETSkillCompetencyValueLabel.text =
			(setSkillCompetency > 0.0f)? StringsFormatter.GetFloatOneDecimalPlace(setSkillCompetency) : string.Empty;
		
		_missionComponentID = missionComponentID;
		
		_assignmentSlotsOverlay = assignmentSlotsOverlay;
		
		//--------------------------------------------------
		// If there is any SET employee (if setEmployeeGlobalID < 0, then we are dealing with the "Empty slot", which doesn't contain a SET employee)
		if (setEmployeeGlobalID >= 0) {
			
			// Images are requested only for a filled slot, so an empty slot keeps whatever
			// textures its prefab has.
			AssetsProviderScriptRef.GetPortraitPhotoOrSilhouette(
				employeeType,
				employee,
				(assetLoaded) => { SETEmployeePortrait.mainTexture = (Texture)assetLoaded; });
				
			AssetsProviderScriptRef.GetIconSETSpeciality(
				msnCmpAssociatedSETSkillIndex,
				(assetLoaded) => { SETSkillImage.mainTexture = (Texture)assetLoaded; });
		}
		
	} // End of SetValues()
	
	//----------------------------------------------------------------
    private void OnClick()
    {
		Player player = GamePlayerScriptRef.Player;
		
		// First check if the mission component can be added to an assignment slot
		if (player.GetMissionComponent(_missionComponentID).CanBeRDed() == false) {
			
			// Components that can no longer be improved take no assignment, even when staff are
			// free.
			SceneOrchestratorScriptRef.AddMessagePopUpOKSmallOverlayToBaseScreen(
			"BaseScreens/InGameBaseScreen",
			GameWorldScriptRef.GetCommonGameWorldOrUIString("INFORMATION"),
			GameWorldScriptRef.GetCommonGameWorldOrUIString("CANNOT_FURTHER_IMPROVE_RELIABILITY_RD"),
			new MessagePopupOverlayGameLogic.FunctionToExecuteOnButtonClicked(OnMessagePopupOKButtonClicked),
			false);
			
		// Check if there is any available SET employee, in which case, assigns him to the slot
		} else if (player.GetSETEmployeesCount(SETEmployee.SETEmployeeStateT.AVAILABLE) > 0) {
			
			// The slot ID and overlay are passed on so that the chosen employee is assigned back
			// into this slot.
			SceneOrchestratorScriptRef.AddAvailablePersonnelOverlayToBaseScreen(
				_slotID,
				this.AssignmentSlotsOverlay,
				PersonnelManager.EmployeeTypeT.SET,
				_setSkillSkillIndex,
				player);
		
		// Check if there are any assigned employees, in which case, show a screen that asks where we want to take him from
		} else if (player.GetPersonnelCount(PersonnelManager.EmployeeTypeT.SET) > 0) { // Check if there is any assigned employee
			// Check if all the personnel is in training
			if (player.IsAllPersonnelInTraining(PersonnelManager.EmployeeTypeT.SET)) {
				// Blocking message
				SceneOrchestratorScriptRef.AddMessagePopUpOKSmallOverlayToBaseScreen(
					"BaseScreens/InGameBaseScreen",
					GameWorldScriptRef.GetCommonGameWorldOrUIString("INFORMATION"),
					GameWorldScriptRef.GetCommonGameWorldOrUIString("ALL_PERSONNEL_IN_TRAINING"),
					new MessagePopupOverlayGameLogic.FunctionToExecuteOnButtonClicked(OnMessagePopupOKButtonClicked),
					false);
				
			} else {
				// Tell him that the assigned employees can be reassigned from their current role to the selected role
				SceneOrchestratorScriptRef.AddMessagePopUpOKSmallOverlayToBaseScreen(
					"BaseScreens/InGameBaseScreen",
					GameWorldScriptRef.GetCommonGameWorldOrUIString("INFORMATION"),
					GameWorldScriptRef.GetCommonGameWorldOrUIString("NO_SET_PERSONNEL_AVAILABLE"),
					new MessagePopupOverlayGameLogic.FunctionToExecuteOnButtonClicked(OnMessagePopupReassignOKButtonClicked),
					true);
			}
			
		// No SET team personnel
		} else {
			// No SET staff at all: Yes leads to hiring, No only closes the popup.
			SceneOrchestratorScriptRef.AddMessagePopUpTwoOptionsYesNoSmallOverlayToBaseScreen(
				"BaseScreens/InGameBaseScreen",
				GameWorldScriptRef.GetCommonGameWorldOrUIString("INFORMATION"),
				GameWorldScriptRef.GetCommonGameWorldOrUIString("MUST_RECRUIT_SET"),
				GameWorldScriptRef,
				new MessagePopupOverlayGameLogic.FunctionToExecuteOnButtonClicked(OnMessagePopupYesButtonClicked),
				new MessagePopupOverlayGameLogic.FunctionToExecuteOnButtonClicked(OnMessagePopupNoButtonClicked),
				true,
				false);
		}
		
	} // OnClick()
	
	//--------------------------------------------------------------------
	private void OnMessagePopupOKButtonClicked()
	{
		SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
		
	} // OnMessagePopupOKButtonClicked()
	
	//--------------------------------------------------------------------
	private void OnMessagePopupReassignOKButtonClicked()
	{
		// The popup is closed before the assignments overlay opens, so it will not be left stacked
		// under it.
		SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
		
		SceneOrchestratorScriptRef.AddAssignmentsPersonnelOverlayToBaseScreen(
			PersonnelManager.EmployeeTypeT.SET,
			_slotID,
			this.AssignmentSlotsOverlay,
			GameWorldScriptRef.GetCommonGameWorldOrUIString("ALLOCATED_SET_EMPLOYEES"),
			AssignmentsPersonnelOverlay.OverlayTypeT.AssignmentsAsShownOutsideSpaceCenter,
			1);
		
	} // OnMessagePopupReassignOKButtonClicked()
	
	//--------------------------------------------------------------------
	private void OnMessagePopupYesButtonClicked()
	{
		// Yes goes to another screen and does not close the popup first, unlike the other
		// handlers.
		SceneOrchestratorScriptRef.ChangeSceneInGameScreenAndAddHirePersonnelOverlayToBaseScreen(
			PersonnelManager.EmployeeTypeT.SET,
			GameWorldScriptRef.GetCommonGameWorldOrUIString("SET_CENTER"));
		
	} // OnMessagePopupYesButtonClicked()
	
	//--------------------------------------------------------------------
	private void OnMessagePopupNoButtonClicked()
	{
		SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
		
	} // OnMessagePopupNoButtonClicked()
	
} // End of HQRDMsnCmpsSETSlot
