using UnityEngine;

public class WMShowBuildingsButtonER : WidgetEventReceiver
{
	#region Fields
	//array of game objects to toggle the visibility of	when this button is pressed			
	public UnityEngine.GameObject[] BuildingsFrames;
	//the single object containing the map and all of our worldmap buttons and overlays.
	public UnityEngine.GameObject BuildingsReference;
	#endregion
	
	#region Functions - Unity event functions
	#endregion
	
	#region Functions - event handling
	protected override void Start ()
	{
		base.Start ();
		// Restores the player's saved visibility when the button starts, so the map matches the
		// saved choice.
		UpdateState(GamePlayerScriptRef.Player.SpaceComplexShowBuildingsButtonActive);
	}	
	
	public void SetBuildingsFrames(UnityEngine.GameObject[] buildingsFrames)
	{
		// Copies the array so later changes to the caller's array do not affect this button.
		BuildingsFrames = new UnityEngine.GameObject[buildingsFrames.Length];
		for (int i=0;i<buildingsFrames.Length;i++) BuildingsFrames[i]=buildingsFrames[i];
	}
	#endregion	
	
	public bool IsChecked()
	{
		return GamePlayerScriptRef.Player.SpaceComplexShowBuildingsButtonActive;	
	}
	
	/// <summary>
	/// Sets the toggle and the objects together so the toggle never disagrees with what is shown.
	/// </summary>
	public void ForceState(bool state)
	{
		//update the trigger's state.		
		GetComponent<UIToggle>().value = state;	
		
		//update the state of the ui and internal variables
		UpdateState(state);
	}
	
	#region Functions - Private
	private void UpdateState(bool isDown)
	{
			// Every frame must be set; a null entry stops the loop before the player flag is
			// saved.
			for (int i = 0; i < BuildingsFrames.Length; i++)
			{
				BuildingsFrames[i].SetActive(isDown);
			}
			
		BuildingsReference.SetActive(isDown);
		
		// Stored on the player so the setting survives leaving and reopening the map.
		GamePlayerScriptRef.Player.SpaceComplexShowBuildingsButtonActive = isDown;
	}
	#endregion
	
	#region Functions - public
	#endregion

}
