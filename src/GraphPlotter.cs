/*
 * Builds a bar graph of the player's funds or prestige-point history and hands it to the Graph
 * renderer. Start creates the Graph. The first OnGUI call picks the record series by GraphType,
 * trims and rescales it in PrepareDataAndRenderGraph, labels the x axis and calls
 * CreateAndRenderGraph. Every later OnGUI call only forwards to Graph.OnGUI, which draws the axis
 * labels and calls back into AreGraphsBeingCoveredByOverlays each frame. OnDestroy tears down the
 * graph's lines and camera.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SPMGraph;


public class GraphPlotter : WidgetEventReceiver 
{
	public enum GraphTypeT
	{
		PlayerFunds = 0,
		PlayerPoints
	}

	/// <summary>
	/// Window size and axis origin are passed straight to the Graph in screen pixels, with the
	/// origin measured from the bottom of the screen as the grid is drawn upwards from it.
	/// </summary>
	public float WindowDimX;
	public float WindowDimY;
	public float AxisOriginX;
	public float AxisOriginY;
	/// <summary>
	/// Chooses the series that SetupGraphData plots. Any other value never calls
	/// CreateAndRenderGraph, so Graph.OnGUI keeps returning early and nothing is drawn.
	/// </summary>
	public GraphTypeT GraphType;

	private Graph _graph;
	/// <summary>
	/// Set after the first OnGUI call so the records are read and the lines are built only once.
	/// </summary>
	private bool _graphDataSetupDone = false;

	//----------------------------------------------------------------------------------
	public bool AreGraphsBeingCoveredByOverlays()
	{
		// Graph.OnGUI asks this every frame; true makes it lower the vector camera's depth and
		// skip the labels.
		return SceneOrchestratorScriptRef.AreOverlaysBeingDisplayed(2);
	}
		
	//----------------------------------------------------------------------------------
	protected override void Start()
	{
		base.Start();
		_graph = new Graph(this);
	}

	//----------------------------------------------------------------------------------
	private void OnGUI()
	{
		// The data is built on the first OnGUI call, which comes after Start has created _graph;
		// the flag keeps later frames from rebuilding the lines.
		if (!_graphDataSetupDone)
		{
			SetupGraphData();
			_graphDataSetupDone = true;
		}

		_graph.OnGUI();
	}

	//----------------------------------------------------------------------------------
	private void OnDestroy()
	{
		// Destroys the grid, bar and delta lines, and the VectorCam object that Graph looks up by
		// name.
		_graph.DestroyGraph();
	}

	//----------------------------------------------------------------------------------
	private void SetupGraphData()
	{
		// get relevant data
		Player player = GamePlayerScriptRef.Player;
		
		// setup graph
		if (GraphType == GraphTypeT.PlayerFunds)
		{
			SetupGraphDataPlayerFunds(player);	
		}
		else if (GraphType ==GraphTypeT.PlayerPoints)
		{
			SetupGraphDataPlayerPoints(player);	
		}
	}

	//----------------------------------------------------------------------------------
	private void SetupGraphDataPlayerFunds(Player player)
	{
		List<int> fundsRecords = new List<int>();
		// Funds are read as season-end records, while points below are read as end-of-turn
		// records.
		player.GetFundsRecords(fundsRecords, RecordRetrievalModeT.RECORD_RETRIEVAL_MODE_SEASON_END);
		
		PrepareDataAndRenderGraph(fundsRecords);		
	}	
	
	//----------------------------------------------------------------------------------
	private void SetupGraphDataPlayerPoints(Player player)
	{
		List<int> prestigePointsRecords = new List<int>();
		player.GetPrestigePointsRecordsEndOfTurn(prestigePointsRecords);
		
		PrepareDataAndRenderGraph(prestigePointsRecords);		
	}	
	
	//----------------------------------------------------------------------------------
	private void PrepareDataAndRenderGraph(List<int> records)
	{
		List<int> dataList = new List<int>();
		
		// only display last 10 years if available, otherwise display eveything (year 1955 until current)
		int numYearsToDisplay = GameWorldScriptRef.CurrYear - 1955;
		// With more than 10 in-game years since 1955, only the last 40 records are kept, four per
		// year. For example, in 1970 records[Count-40] through records[Count-1] are copied in
		// order. Otherwise the whole series is used.
		if (numYearsToDisplay > 10)
		{
	
			for (int cnt = 40; cnt >= 1; cnt--)
			{
				dataList.Add(records[records.Count-cnt]);			
			}
		}
		else
		{
			dataList.AddRange(records);
		}
		
		// create xy data
		List<XYPairs> aggXYPairs = new List<XYPairs>();	
		
		// get min and max values in data
		int minDataY = 0;
		// The minimum starts at 0, so the lower bound is never above zero; the maximum starts at
		// Int32.MinValue so the first record sets it. The X pair tracks the same values and later
		// becomes the graph's normalized range.
		int minDataX = 0;
		int maxDataY = Int32.MinValue;
		int maxDataX = Int32.MinValue;
		// find normalized min and max
		for (int cnt = 0; cnt < dataList.Count; cnt++)
		{
			if (dataList[cnt] < minDataY)
			{
				minDataY = dataList[cnt];
				minDataX = dataList[cnt];
			}	
			
			if (dataList[cnt] > maxDataY)
			{
				maxDataY = dataList[cnt];
				maxDataX = dataList[cnt];
			}	
		}
		
		// Large values are scaled so the graph needs only about 100 rows. For example, maxDataY
		// 25000 gives factor 250, so 25000 becomes 100 and 12600 becomes 50 by integer division.
		// The unscaled minDataY and maxDataY stay as the label range, so the axis still reads in
		// real units.
		if (maxDataY > 1000)
		{
			minDataX = 0; 
			maxDataX = Int32.MinValue; 
			int factor = (int)(maxDataY / 100);
			for (int cnt = 0; cnt < dataList.Count; cnt++)
			{
				dataList[cnt] = (int)(dataList[cnt] / factor);
				if (dataList[cnt] < minDataX)
					minDataX = dataList[cnt];
				if (dataList[cnt] > maxDataX)
					maxDataX = dataList[cnt];
			}
		}
		
		// x is the bar index, so bars sit in record order from the left.
		for (int cnt = 0; cnt < dataList.Count; cnt++)
		{
			// build xy pair
			XYPairs rp = new XYPairs();
			rp.isDelta = false;
			rp.x = cnt;
			rp.y = dataList[cnt];
			aggXYPairs.Add(rp);
		}
		
		// set up x labels
		if (aggXYPairs.Count > 8)
		{
			// Four records per year: with 40 pairs in 1970, firstYear is 1960 and middleYear is
			// 1965. These are labelled on bars 0, 20 and 39, all with the current quarter.
			int currYear = GameWorldScriptRef.CurrYear;
			int firstYear = currYear - aggXYPairs.Count / 4;
			int middleYear = (currYear + firstYear) / 2;
			
			aggXYPairs[0].text = firstYear.ToString() + "Q" + GameWorldScriptRef.CurrPeriod;
			aggXYPairs[aggXYPairs.Count / 2].text = (middleYear).ToString() + "Q" + GameWorldScriptRef.CurrPeriod;
			aggXYPairs[aggXYPairs.Count - 1].text = (currYear).ToString() + "Q" + GameWorldScriptRef.CurrPeriod;;
		}	
		else if (aggXYPairs.Count == 1)
		{
			// A single record is labelled as the 1955 start.
			aggXYPairs[0].text = (1955).ToString() + "Q1";
		}
		else
		{
			// Two to eight records: the first bar gets 1955Q1 and the last gets the current year
			// and quarter.
			aggXYPairs[0].text = (1955).ToString() + "Q1";
			aggXYPairs[aggXYPairs.Count - 1].text = (GameWorldScriptRef.CurrYear).ToString() + "Q" + GameWorldScriptRef.CurrPeriod;;
		}

		// render display
		// graph will be drawn differently in map hub depending on what info is being shown.
		// grid dims change automatically depending on number of seasons.
		_graph.CreateAndRenderGraph(new Vector2(WindowDimX, WindowDimY), new Vector2(AxisOriginX, AxisOriginY), new Vector2(minDataX, maxDataX), new Vector2(minDataY, maxDataY),
			new Color32(67, 116, 148, 255), new Color32(162, 222, 255, 255), Color.white, 0, 20, aggXYPairs, 5);

	}
}
