/*
 * Shows an indicator light with a label by switching between an off and an on background object
 * each frame to match the state set by SetState. Blinking swaps the two every 0.75 seconds,
 * tracked by a timer and an Off/On sub-state.
 */
using UnityEngine;



public class MissionSimBaseScreenIndicator : MonoBehaviour
{
	public enum StateType
	{
		FullyTurnedOff,
		FullyTurnedOn,
		Blinking,
	}

	public enum SubStateType
	{
		Off,
		On,
	}

	public GameObject OffStateBackgroundGO;
	public GameObject OnStateBackgroundGO;
	public UILabel PositionNameLabel;

	protected StateType _state;
	protected SubStateType _subState;

	private float _blinkTimer;


	private void Update()
	{
		switch (_state)
		{
			case StateType.FullyTurnedOff:
				OffStateBackgroundGO.SetActive(true);
				OnStateBackgroundGO.SetActive(false);
				break;
			case StateType.FullyTurnedOn:
				OffStateBackgroundGO.SetActive(false);
				OnStateBackgroundGO.SetActive(true);
				break;
			case StateType.Blinking:
				// Unscaled time keeps blinking going while Time.timeScale is zero.
				_blinkTimer += Time.unscaledDeltaTime;
				if (_blinkTimer >= 0.75f)
				{
					_blinkTimer = 0;
					// Flips Off and On; since SetState(Blinking) starts at Off, the first flip,
					// after 0.75 s, shows the on background.
					_subState = (SubStateType)(((int)_subState + 1) % 2);

					if (_subState == SubStateType.Off)
					{
						OffStateBackgroundGO.SetActive(true);
						OnStateBackgroundGO.SetActive(false);
					}
					else
					{
						OffStateBackgroundGO.SetActive(false);
						OnStateBackgroundGO.SetActive(true);
					}
				}
				break;
			default:
				OffStateBackgroundGO.SetActive(true);
				OnStateBackgroundGO.SetActive(false);
				break;
		}
	}

	public void SetValues(string positionName)
	{
		PositionNameLabel.text = positionName;
		OffStateBackgroundGO.SetActive(true);
		OnStateBackgroundGO.SetActive(false);
	}



	public void SetState(StateType stateType)
	{
		_state = stateType;
		if (_state == StateType.Blinking)
		{
			_blinkTimer = 0;
			_subState = SubStateType.Off;
		}
	}
}
