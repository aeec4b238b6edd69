/*
 * Opens the personnel center for this button's employee type once the shared world map click check
 * passes. The check receives a quoted building name. A type outside the three handled cases gives
 * an empty name.
 */
using UnityEngine;

public class WMEmployeeCenterButtonER : WidgetEventReceiverWorldMap
{
	public PersonnelManager.EmployeeTypeT EmployeeType;
	
	/////////////////////////
	/// Event Handler
	/////////////////////////
	void OnClick()
	{
		if (OnClickCommon(GetBuildingName()))
		{
			SceneOrchestratorScriptRef.PushOrChangeSceneInGameScreenAndRedirectToPersonnelCenter(true, EmployeeType, GameWorldScriptRef, GamePlayerScriptRef.Player);
		}
	}
	
	/////////////////////////
	/// Templates Methods
	/////////////////////////
	private string GetBuildingName()
	{
		string buildingName = string.Empty;
		
		switch (EmployeeType)
		{
		case PersonnelManager.EmployeeTypeT.ASTRONAUTS:
			buildingName = "'Astronauts Center'";
			break;
			
		case PersonnelManager.EmployeeTypeT.MISSIONCONTROL:
			buildingName = "'Mission Control Center'";
			break;
			
		case PersonnelManager.EmployeeTypeT.SET:
			buildingName = "'SET Center'";
			break;
			
		default:
			break;
		}
		
		return buildingName;
	}
}
