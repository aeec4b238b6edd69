/*
 * Sets the NGUI root's manual height to 768 when the screen is 1024 wide, or 1536 when it is 2048
 * wide. Any other width keeps the existing height.
 */
using UnityEngine;

public class ResolutionController : MonoBehaviour
{
	private void Awake()
	{
		int currWidth = Screen.width;
		
		UIRoot UiRootComponentScriptRef = GetComponent<UIRoot>();
		
		if(currWidth == 1024)
		{
			UiRootComponentScriptRef.manualHeight = 768;
		}
		else if(currWidth == 2048)
		{
			UiRootComponentScriptRef.manualHeight = 1536;
		}
	}
}
