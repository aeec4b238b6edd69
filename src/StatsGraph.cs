/*
 * Sets up the WMG_Axis_Graph on this GameObject to plot the given points as its first line series,
 * with the caller's tick counts and whole-number labels. The axis ranges are fitted by a min/max
 * scan over the points, then the y axis is forced to start at zero.
 */
using UnityEngine;
using System.Collections.Generic;

public class StatsGraph : MonoBehaviour
{
    #region constructor
    public StatsGraph()
    {
    }
    #endregion

    #region public methods
    public void Initialize(List<Vector2> values, int xAxisNumTicks, int yAxisNumTicks, bool hideXTicks, bool hideYTicks)
    {
        WMG_Axis_Graph axisGraph = this.GetComponent<WMG_Axis_Graph>();
        // Minimums start at float.MaxValue and maximums at float.MinValue so the first point sets
        // both; an empty list leaves them at these extremes.
        axisGraph.xAxisMinValue = float.MaxValue;
        axisGraph.xAxisMaxValue = float.MinValue;
        axisGraph.yAxisMinValue = float.MaxValue;
        axisGraph.yAxisMaxValue = float.MinValue;

        axisGraph.xAxisNumTicks = xAxisNumTicks;
        axisGraph.yAxisNumTicks = yAxisNumTicks;
        axisGraph.SetXLabelsUsingMaxMin = axisGraph.SetYLabelsUsingMaxMin = true;

        axisGraph.hideXTick = hideXTicks;
        axisGraph.hideYTick = hideYTicks;

        axisGraph.SetXLabelsUsingMaxMin = true;
        axisGraph.numDecimalsXAxisLabels = 0;

        axisGraph.SetYLabelsUsingMaxMin = true;
        axisGraph.numDecimalsYAxisLabels = 0;

        WMG_Series series = axisGraph.lineSeries[0].GetComponent<WMG_Series>();
        series.pointValues.Clear();

        foreach (Vector2 value in values)
        {
            float x = value.x;
            float y = value.y;

            series.pointValues.Add(new Vector2(x, y));
            if (x < axisGraph.xAxisMinValue) axisGraph.xAxisMinValue = x;
            if (x > axisGraph.xAxisMaxValue) axisGraph.xAxisMaxValue = x;
            if (y < axisGraph.yAxisMinValue) axisGraph.yAxisMinValue = y;
            if (y > axisGraph.yAxisMaxValue) axisGraph.yAxisMaxValue = y;
        }

        // This overrides the scanned minimum; for example, y values of 40 to 90 give a 0 to 90
        // axis.
        axisGraph.yAxisMinValue = 0.0f;
    }
    #endregion
}
