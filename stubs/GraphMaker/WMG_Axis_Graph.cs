// Stands in for the Graph Maker asset's axis graph: plain settings, draws nothing.
using System.Collections.Generic;
using UnityEngine;

public class WMG_Axis_Graph : MonoBehaviour
{
	public List<GameObject> lineSeries = new List<GameObject>();
	public float xAxisMinValue;
	public float xAxisMaxValue;
	public float yAxisMinValue;
	public float yAxisMaxValue;
	public int xAxisNumTicks;
	public int yAxisNumTicks;
	public bool SetXLabelsUsingMaxMin;
	public bool SetYLabelsUsingMaxMin;
	public bool hideXTick;
	public bool hideYTick;
	public int numDecimalsXAxisLabels;
	public int numDecimalsYAxisLabels;
}
