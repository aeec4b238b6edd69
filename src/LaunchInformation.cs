using UnityEngine;
using System.Collections.Generic;

public class LaunchInformation
{
	// Constants.
	public enum LaunchTypeT
	{
		INVALID = -1,
		NA,
		SUBORBITAL,
		SUBORBITAL_HR,
		LEO,
		LEO_HR,
		TLI,
		TLI_HR,
		TPI,
		TPI_HR,
	}
	
	
	
	// Member variables
	public LaunchTypeT LaunchType;
	/// <summary>
	/// NegativeInfinity means "not computed yet". After the first call the value is cached, and
	/// later changes to MissionComponentsIDs or LaunchType are not picked up.
	/// </summary>
	private float _requiredPayload = float.NegativeInfinity;
    private float _extraBoostProvidedByPayload = float.NegativeInfinity;
    public string HistoricalRocketUsedID;
    public string HistoricalLaunchClip;
    public string HistoricalDeploymentClip;
    public int NumStepsInDeployment;

	public List<string> MissionComponentsIDs = new List<string>();
	
	
	// Constructors.
	public LaunchInformation() {}


	// Methods.	
	// LaunchTypeToString.
	public static string LaunchTypeToString(LaunchTypeT launchType)
	{
		// Any value not listed, such as INVALID, returns an empty string.
		string launchTypeString = string.Empty;
		
		switch(launchType)
		{
			case LaunchTypeT.NA: 			launchTypeString = "N/A"; 			break;
			case LaunchTypeT.SUBORBITAL:	launchTypeString = "Suborb"; 		break;
			case LaunchTypeT.SUBORBITAL_HR:	launchTypeString = "Suborb-HR"; 	break;
			case LaunchTypeT.LEO:			launchTypeString = "LEO"; 			break;
			case LaunchTypeT.LEO_HR:		launchTypeString = "LEO-HR"; 		break;
			case LaunchTypeT.TLI:			launchTypeString = "TLI"; 			break;
			case LaunchTypeT.TLI_HR:		launchTypeString = "TLI-HR"; 		break;
			case LaunchTypeT.TPI:			launchTypeString = "TPI"; 			break;
			case LaunchTypeT.TPI_HR:		launchTypeString = "TPI-HR"; 		break;
		}
		
		return launchTypeString;
	}

	// Compute the required payload minus the extra boost provided by the payload.
	public float ComputeRequiredPayloadMinusExtraBoostProvidedByPayload(MissionComponentsManager missionComponentsManager)
	{
		// What remains is the payload the rocket itself still has to lift. For example, parts with
		// a mass of 10 whose own launch capacity is 4 leave 6.
		return (ComputeRequiredPayload(missionComponentsManager) - ComputeExtraBoostProvidedByPayload(missionComponentsManager));
	}
	
	// Compute the required payload and caches the result in case it is needed more
	// than once.
	public float ComputeRequiredPayload(MissionComponentsManager missionComponentsManager)
	{
		if(float.IsNegativeInfinity(_requiredPayload))
		{
			// Compute the required payload.
			_requiredPayload = 0.0f;
			
			foreach(string missionComponentID in MissionComponentsIDs)
			{
				// Each ID must resolve to a component through the manager. The same ID listed
				// twice is counted twice.
				_requiredPayload += missionComponentsManager.GetMissionComponent(missionComponentID).Mass;
			}
		}
		
		return _requiredPayload;
	}

	// Compute the extra boost provided by the payload and caches the result in case it is needed
	// more than once.
	public float ComputeExtraBoostProvidedByPayload(MissionComponentsManager missionComponentsManager)
	{
		if(float.IsNegativeInfinity(_extraBoostProvidedByPayload))
		{
			// Compute the extra boost provided by the payload.
            _extraBoostProvidedByPayload = 0.0f;
            
            foreach(string missionComponentID in MissionComponentsIDs)
            {
                // Each part's payload capacity for this launch type is added, so carried stages
                // reduce what the rocket must lift. Parts that cannot launch anything add 0.
                _extraBoostProvidedByPayload += missionComponentsManager.GetMissionComponent(missionComponentID).GetMaxPayloadSupported(LaunchType);
            }
		}
		
		return _extraBoostProvidedByPayload;
	}
}
