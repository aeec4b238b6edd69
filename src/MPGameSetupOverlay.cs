/*
 * Keeps the latest PBEMManager result in a field and closes the error popup when its OK button is
 * pressed; otherwise it only runs the base update and records the first-update time.
 */
using UnityEngine;

public class MPGameSetupOverlay : MPOverlayBase, PBEMObserver
{
	private PBEMManager.NotifyResults _pbemManagerNotifyResults;
	
	#region Public Methods
	
	public override void Initialize()
	{
		base.Initialize();
	}
	
	protected override void Update()
	{
		// Call base.Update() first to perform the screen transition animation
		base.Update();
		
		if (!_firstUpdateHasRan)
		{
			_firstUpdateHasRan = true;
			_firstUpdateRanTime = Time.time;
		}
	}
	
	public void PBEMNotify(string issuedCommand, PBEMManager.NotifyResults notifyResults)
	{
		_pbemManagerNotifyResults = notifyResults;
	}
	
	public void PBEMNotifyOnWWWErrorPopupOKButtonClicked()
	{
		// First remove the popup
		SceneOrchestratorScriptRef.RemoveTopmostOverlay(false);
	}
	
	#endregion
}
