/*
 * Shows a percentage by turning sprite bars on or off. Each bar stands for ten points.
 */
using UnityEngine;

public class LightbarsGrid : MonoBehaviour 
{
	#region Public API Class Variables
	public UISprite[] LightBars;
	#endregion
	
	#region MonoBehaviour Functions
	void Start()
	{
		GetComponent<UIGrid>().sorting = UIGrid.Sorting.Alphabetic;

		GetComponent<UIGrid>().repositionNow = true;
	}
	
	#endregion
	
	#region Public API Functions
	public void UpdateLightBars(float percentageValue)
	{
		for(int i = 1; i <= LightBars.Length; ++i)
		{
			// Bar i lights when the value is at least i × 10. For example, 35 lights the first
			// three bars.
			if(percentageValue >= i * 10)
			{
				LightBars[i - 1].spriteName = "meterSmallOn001";
			}
			else
			{
				LightBars[i - 1].spriteName = "meterSmallOff001";
			}
		}
	}
	#endregion
}
