/*
 * Base for multiplayer overlays that switches between a main panel and a processing panel while
 * server requests run. While the processing panel is shown and no override message is set, Update
 * shows a whole-second counter since processing began. An override message replaces that counter
 * text. Non-zero return codes are stored for subclasses, and the default handler closes the
 * topmost overlay and goes back to the main panel.
 */
using UnityEngine;

public class MPOverlayBase : UIScreenOrOverlay
{
	public GameObject MainOverlay;

	public GameObject ProcessingOverlay;

	public UILabel ProcessingOverlayLabel;

	public UIButton ActionButton;

	protected PBEMManager.NotifyResults _notifyResultsForReturnCodeNonZero;

	/// <summary>
	/// Seconds since the processing panel was last activated.
	/// </summary>
	private float _processingOverlayTimeCounter;

	private string _processingOverlayMessage = string.Empty;

	protected override void Update()
	{
		base.Update();
		if (ProcessingOverlay.activeSelf)
		{
			if (_processingOverlayMessage.Equals(string.Empty))
			{
				_processingOverlayTimeCounter += Time.deltaTime;
				// The cast truncates the time; for example, 2.9 s shows as 2.
				ProcessingOverlayLabel.text = GameWorldScriptRef.GetCommonGameWorldOrUIString("CONNECTING_TO_PBEM_SERVER") + " " + ((int)_processingOverlayTimeCounter).ToString() + " " + GameWorldScriptRef.GetCommonGameWorldOrUIString("SEC_S");
			}
			else
			{
				ProcessingOverlayLabel.text = _processingOverlayMessage;
			}
		}
	}

	public void OverrideProcessingOverlayMessage(string message)
	{
		// Any non-empty message replaces the counter text until the message is set back to empty.
		_processingOverlayMessage = message;
	}

	public void ActionButtonHasBeenClicked()
	{
		ActivateProcessingOverlayAndDeactivateMainOverlay();
	}

	public void DeactivateBothMainOverlayAndProcessingOverlay()
	{
		MainOverlay.SetActive(false);
		ProcessingOverlay.SetActive(false);
	}

	public void ActivateMainOverlayAndDeactivateProcessingOverlay()
	{
		MainOverlay.SetActive(true);
		ProcessingOverlay.SetActive(false);
	}

	public void ActivateProcessingOverlayAndDeactivateMainOverlay()
	{
		MainOverlay.SetActive(false);
		ProcessingOverlay.SetActive(true);
		// The counter restarts at 0 each time the processing panel is shown.
		_processingOverlayTimeCounter = 0f;
	}

	public virtual void PBEMNotifyReturnCodeNonZero(PBEMManager.NotifyResults notifyResults)
	{
		// Kept so a later handler can read the error code, as MPMultiplayerOverlay does.
		_notifyResultsForReturnCodeNonZero = notifyResults;
	}

	public virtual void PBEMNotifyOnWWWOKReturnCodeNonZero()
	{
		SceneOrchestratorScriptRef.RemoveTopmostOverlay();
		ActivateMainOverlayAndDeactivateProcessingOverlay();
	}
}
