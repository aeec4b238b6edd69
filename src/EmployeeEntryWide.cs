/*
 * Adds training buttons and an assignment or status icon to the personnel row. SetValues fills the
 * base row, keeps its own reference to the employee, and shows either the send-to-training button
 * or the remove-from-training button. Initialize reads that reference, so SetValues must run
 * before Initialize.
 */
using System;
using UnityEngine;

public class EmployeeEntryWide : EmployeeEntry
{
	public GameObject SendToAdvancedTrainingGO;
	public UIButton SendToAdvancedTrainingButton;
	public GameObject RemoveFromTrainingGO;
	public UIButton RemoveFromTrainingButton;
	public GameObject AssignmentImageGO;
	public UITexture AssignmentImage;
	public GameObject StatusIconImageGO;
	public UITexture StatusIconImage;

	private Employee _employee;

	public override void SetValues(AssetsProvider assetsProvider, Player player, GameWorld gameWorld,
		PersonnelManager personnelManager, PersonnelManager.EmployeeTypeT employeeType, Employee employee,
		GenericPersonnelOverlay genericPersonnelOverlayScriptRef, int highlightedSkillIndex,
		bool mustHighlightMinAndMaxSkillCompetencies = true)
	{
		// Always asks for min/max highlighting, whatever value the caller passed for it.
		base.SetValues(assetsProvider, player, gameWorld, personnelManager, employeeType, employee, genericPersonnelOverlayScriptRef, highlightedSkillIndex, true);

		_employee = employee;

		// Show the send to/remove from training buttons as appropriate.
		if (employee.IsInAdvancedOrPermanentAdvancedTraining())
		{
			// An employee already in advanced or permanent advanced training can only be removed,
			// so only the remove button is shown.
			SendToAdvancedTrainingGO.SetActive(false);
			RemoveFromTrainingGO.SetActive(true);
			RemoveFromTrainingButton.isEnabled = true;
		}
		else
		{
			SendToAdvancedTrainingGO.SetActive(true);
			RemoveFromTrainingGO.SetActive(false);
			// The send button stays visible but is disabled while any other training is running.
			SendToAdvancedTrainingButton.isEnabled = !employee.IsInTraining();
		}
	}

	public override void Initialize()
	{
		base.Initialize();

		// Both branches request the same image. Only which texture widget shows it, and which
		// holder object is active, depends on whether the employee is assigned.
		if (_employee.IsAssigned())
		{
			AssignmentImageGO.SetActive(true);
			StatusIconImageGO.SetActive(false);

			GetAssignedElementImage(_employee, base.EmployeeType,
				delegate(UnityEngine.Object value)
				{
					AssignmentImage.mainTexture = (Texture)value;
				});
		}
		else
		{
			AssignmentImageGO.SetActive(false);
			StatusIconImageGO.SetActive(true);

			GetAssignedElementImage(_employee, base.EmployeeType,
				delegate(UnityEngine.Object value)
				{
					StatusIconImage.mainTexture = (Texture)value;
				});
		}
	}
}
