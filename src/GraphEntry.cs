/*
 * Builds a fixed series of twenty-one points in Start and hands it to an SPMGraph.Graph. Each
 * OnGUI call is then forwarded to that graph, and OnDestroy tears the graph down. The single
 * instance in _rel is shared by all three Unity callbacks. Creation happens in Start before OnGUI
 * forwards to it, and DestroyGraph pairs with that creation when the component goes away.
 */
using System.Collections.Generic;
using UnityEngine;

public class GraphEntry : MonoBehaviour 
{
	/// <summary>
	/// Created by the field initializer, so _rel is already set when any of the three callbacks
	/// runs, even before Start has built the graph.
	/// </summary>
	private SPMGraph.Graph _rel = new SPMGraph.Graph();

	private void Start()
	{
		// XYPairs is a class and the list keeps a reference, so a new one is made after each
		// point is added.
		SPMGraph.XYPairs myPair = new SPMGraph.XYPairs();
		List<SPMGraph.XYPairs> myRecords = new List<SPMGraph.XYPairs>();

		// Only the first object has isDelta set explicitly here; each later object is freshly
		// constructed and keeps the default value of the field until the last point sets it.
		myPair.isDelta = false;
		// x runs from 0 to 19 in steps of one, and a label text is given only at every fifth x (0,
		// 5, 10, 15), with an empty text elsewhere.
		myPair.x = 0;	myPair.y = 50;	myPair.text = "1950";				myRecords.Add(myPair);	myPair = new SPMGraph.XYPairs();
		myPair.x = 1;	myPair.y = 55;	myPair.text = "";					myRecords.Add(myPair);	myPair = new SPMGraph.XYPairs();
		myPair.x = 2;	myPair.y = 60;	myPair.text = "";					myRecords.Add(myPair);	myPair = new SPMGraph.XYPairs();
		myPair.x = 3;	myPair.y = 50;	myPair.text = "";					myRecords.Add(myPair);	myPair = new SPMGraph.XYPairs();
		myPair.x = 4;	myPair.y = 60;	myPair.text = "";					myRecords.Add(myPair);	myPair = new SPMGraph.XYPairs();
		myPair.x = 5;	myPair.y = 65;	myPair.text = "1955";				myRecords.Add(myPair);	myPair = new SPMGraph.XYPairs();
		myPair.x = 6;	myPair.y = 50;	myPair.text = "";					myRecords.Add(myPair);	myPair = new SPMGraph.XYPairs();
		myPair.x = 7;	myPair.y = 60;	myPair.text = "";					myRecords.Add(myPair);	myPair = new SPMGraph.XYPairs();
		myPair.x = 8;	myPair.y = 75;	myPair.text = "";					myRecords.Add(myPair);	myPair = new SPMGraph.XYPairs();
		myPair.x = 9;	myPair.y = 75;	myPair.text = "";					myRecords.Add(myPair);	myPair = new SPMGraph.XYPairs();
		myPair.x = 10;	myPair.y = 65;	myPair.text = "1960";				myRecords.Add(myPair);	myPair = new SPMGraph.XYPairs();
		myPair.x = 11;	myPair.y = 50;	myPair.text = "";					myRecords.Add(myPair);	myPair = new SPMGraph.XYPairs();
		myPair.x = 12;	myPair.y = 75;	myPair.text = "";					myRecords.Add(myPair);	myPair = new SPMGraph.XYPairs();
		myPair.x = 13;	myPair.y = 85;	myPair.text = "";					myRecords.Add(myPair);	myPair = new SPMGraph.XYPairs();
		myPair.x = 14;	myPair.y = 65;	myPair.text = "";					myRecords.Add(myPair);	myPair = new SPMGraph.XYPairs();
		myPair.x = 15;	myPair.y = 75;	myPair.text = "1965";				myRecords.Add(myPair);	myPair = new SPMGraph.XYPairs();
		myPair.x = 16;	myPair.y = 80;	myPair.text = "";					myRecords.Add(myPair);	myPair = new SPMGraph.XYPairs();
		myPair.x = 17;	myPair.y = 85;	myPair.text = "";					myRecords.Add(myPair);	myPair = new SPMGraph.XYPairs();
		myPair.x = 18;	myPair.y = 80;	myPair.text = "";					myRecords.Add(myPair);	myPair = new SPMGraph.XYPairs();
		myPair.x = 19;	myPair.y = 82;	myPair.text = "";					myRecords.Add(myPair);	myPair = new SPMGraph.XYPairs();

		// The last point repeats x = 19 with isDelta set to true, so the list ends with two
		// entries at the same x, the second of them marked as a delta.
		myPair.isDelta = true;
		myPair.x = 19;	myPair.y = 90;	myPair.text = "";					myRecords.Add(myPair);


		_rel.CreateAndRenderGraph(new Vector2 (415, 130), new Vector2(560, 290), new Vector2(0, 100), new Vector2(0, 500), new Color32 (67, 116, 148, 255), new Color32 (162, 222, 255, 255), Color.white, -5, 20, myRecords, 5);
	}

	private void OnGUI()
	{
		// Unity can call OnGUI more than once per frame, and every call is passed on so the graph
		// draws through the immediate-mode GUI.
		_rel.OnGUI();
	}

	private void OnDestroy()
	{
		// Hands teardown to the graph when this component is destroyed, matching the
		// CreateAndRenderGraph call made in Start.
		_rel.DestroyGraph();
	}
}
