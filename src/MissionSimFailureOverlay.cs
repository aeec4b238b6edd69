/*
 * Failure overlay showing a title, a message and three status indicators. Initialize sets the
 * middle indicator blinking and the other two off; SetAllSystemsNominal, SetWarning and SetFailure
 * each light one indicator, the first, second or third in that order, and turn the others off.
 * Every method indexes elements 0 to 2, so StatusIndicators needs at least three entries.
 */
using UnityEngine;



public class MissionSimFailureOverlay : UIScreenOrOverlay
{
	[SerializeField]
	public UILabel TitleLabel;

	[SerializeField]
	public UILabel MessageLabel;

	[SerializeField]
	public MissionSimBaseScreenIndicatorStatus[] StatusIndicators;

	
	public void SetValues(string title, string message)
	{
		TitleLabel.text = title;
		MessageLabel.text = message;
	}


	public override void Initialize()
	{
		base.Initialize();

		// Indexes 0, 1 and 2 stand for nominal, warning and failure, matching the three Set
		// methods below.
		StatusIndicators[0].SetState(MissionSimBaseScreenIndicator.StateType.FullyTurnedOff);
		StatusIndicators[1].SetState(MissionSimBaseScreenIndicator.StateType.Blinking);
		StatusIndicators[2].SetState(MissionSimBaseScreenIndicator.StateType.FullyTurnedOff);
	}

	
	public void SetAllSystemsNominal()
	{
		StatusIndicators[0].SetState(MissionSimBaseScreenIndicator.StateType.FullyTurnedOn);
		StatusIndicators[1].SetState(MissionSimBaseScreenIndicator.StateType.FullyTurnedOff);
		StatusIndicators[2].SetState(MissionSimBaseScreenIndicator.StateType.FullyTurnedOff);
	}

	
	public void SetWarning()
	{
		StatusIndicators[0].SetState(MissionSimBaseScreenIndicator.StateType.FullyTurnedOff);
		StatusIndicators[1].SetState(MissionSimBaseScreenIndicator.StateType.FullyTurnedOn);
		StatusIndicators[2].SetState(MissionSimBaseScreenIndicator.StateType.FullyTurnedOff);
	}

	
	public void SetFailure()
	{
		StatusIndicators[0].SetState(MissionSimBaseScreenIndicator.StateType.FullyTurnedOff);
		StatusIndicators[1].SetState(MissionSimBaseScreenIndicator.StateType.FullyTurnedOff);
		StatusIndicators[2].SetState(MissionSimBaseScreenIndicator.StateType.FullyTurnedOn);
	}
}
