/*
 * Draws a bar graph with Vectrosity lines and Unity GUI labels. CreateAndRenderGraph stores every
 * setting and derives the row count, pixel row height, and grid and label spacing from the
 * normalized and label ranges. It then calls MakeGrid, which also fixes the bar width, before
 * DrawGraph places one vertical bar per non-delta point. OnGUI runs each frame and reads that same
 * state to put y-axis labels beside the grid lines and x-axis text under the bars. It does nothing
 * until a non-zero label spacing has been set.
 */
using UnityEngine;
using System.Collections.Generic;

using Vectrosity;

namespace SPMGraph
{
	/// <summary>
	/// One bar: x is its column index, y its value in the normalized range, isDelta sends it to a
	/// separate line, and text is an optional x-axis label.
	/// </summary>
	public class XYPairs
	{
		public int x {get; set;}
		public int y {get; set;}
		public bool isDelta {get; set;}
		public string text {get; set;}
	}
	
	public class Graph
	{
		// grid and graph line
		private VectorLine _gridLine, _deltaLine, _graphLine;
		
		/// <summary>
		/// Write-only properties that CreateAndRenderGraph uses to store its arguments in the
		/// fields read by MakeGrid, DrawGraph and OnGUI.
		/// </summary>
		public Vector2 WindowSize
		{
			set { _windowSize = value; }
		}
		public Color32 GridColour
		{
			set { _gridCol = value; }
		}
		public Color32 BodyColour
		{
			set { _graphBodyCol = value; }
		}
		public Color32 DeltaColour
		{
			set { _graphDeltaCol = value; }
		}
		
		public Vector2 NormalizedMinMaxY
		{
			set { _normalizedMinMaxY = value; }
		}
		public Vector2 MinMaxYForLabels
		{
			set { _minMaxYForLabels = value; }
		}
		
		public Vector2 Origin
		{
			set
			{ 
				_origin = value;
			}
		}
		
		public int BaseDepth
		{
			set 
			{
				_baseDepth = value;
			}
		}
		
		public Graph()
		{
		}
		
		/// <summary>
		/// With a plotter, OnGUI can ask whether overlays cover the graph; the parameterless
		/// constructor leaves it null and that check is skipped.
		/// </summary>
		public Graph(GraphPlotter graphPlotter)
		{
			_graphPlotter = graphPlotter;
		}
		
		/// <summary>
		/// These setters only store values; nothing is drawn until CreateAndRenderGraph runs.
		/// </summary>
		public void SetWindowSize(Vector2 windowSize)
		{
			this._windowSize = windowSize;	
		}
		public void SetGraphData(List<XYPairs> rData)
		{
			this._xyData = rData;			
		}
		public void SetGraphColours(Color32 grid, Color32 body, Color32 delta)
		{
			this._gridCol = grid;
			this._graphBodyCol = body;
			this._graphDeltaCol = delta;
		}
		public void SetOrigin(Vector2 origin)
		{
			this._origin = origin;	
		}
		
		public void OnGUI()
		{
			// Zero until CreateAndRenderGraph runs, and also when the label range is smaller than
			// numRowsInGraph. Returning here also keeps the label loop below, which adds this step
			// each pass, from never ending.
			if (_spacingWhenDrawingLabels == 0)
			{
				return;
			}
			
			// get camera
			Camera graphCamera = GameObject.Find("VectorCam").GetComponent<Camera>();

			// Under overlays the vector camera drops to depth 3 and no labels are drawn; otherwise
			// it returns to depth 10.
			if (_graphPlotter != null && _graphPlotter.AreGraphsBeingCoveredByOverlays())
			{
				graphCamera.depth = 3;
				return;
			}
			else
			{
				graphCamera.depth = 10;
			}
			
			// displays all of the labels on the left side of the graph
			GUI.depth = 0;
			// GUI rectangles are placed from the top of the screen while origin.y is measured from
			// the bottom, so this flips it. Lifting it by one text height centres a 20-pixel label
			// on the axis line.
			int labelHeight = Screen.height - ((int)_origin.y + _textHeight);
			float labelOffset = _origin.x - 45f;
			GUI.skin.label.alignment = TextAnchor.MiddleRight;
			// Each label rises by one grid spacing of rows while its value rises by one label
			// step. For example, 2 px rows, grid spacing 20 and label step 5000 put 0, 5000 …
			// 25000 at 0, 40 … 200 px, on the horizontal grid lines.
			float labelVal = _minMaxYForLabels.x;
			float scalar = 0;
			while (labelVal <= _minMaxYForLabels.y)
			{
				GUI.Label (new Rect(labelOffset, labelHeight - scalar * _yIncrementWhenDrawingLabels, 40, 20), labelVal.ToString());
				labelVal += _spacingWhenDrawingLabels;
				scalar += _spacingWhenDrawingGrid;
			}
			
			// displays the x axis labels
			GUI.skin.label.alignment = TextAnchor.MiddleCenter;
			for (int cnt = 0; cnt < _xyData.Count; cnt++)
			{
				// Bars with text get a label at their column's left edge, one text height below
				// the axis; the column pitch is the bar width from MakeGrid plus the 1 px gap.
				if (_xyData[cnt].text != string.Empty)
				{
					GUI.Label(new Rect(_origin.x + _xyData[cnt].x * (_lineSize + 1), labelHeight + _textHeight, 50, 20), _xyData[cnt].text);
				}
			}
		}
		
		public void CreateAndRenderGraph(Vector2 windowSize, Vector2 origin, Vector2 normaliedMinMaxY, Vector2 minMaxYForLabels, Color32 grid, Color32 body, Color32 delta, int baseDepth, 
			int columnsOverride, List<XYPairs> rData, int numRowsInGraph = 5)
		{
			WindowSize = windowSize;
			GridColour = grid;
			BodyColour = body;
			DeltaColour = delta;
			NormalizedMinMaxY = normaliedMinMaxY;
			MinMaxYForLabels = minMaxYForLabels;
			Origin = origin;
			BaseDepth = baseDepth;
			_xyData = rData;
			
			// based on xydata, determine number of columns and rows needed for display
			if (_xyData.Count > 0)
			{
				// One column per data point; columnsOverride only sizes the grid when there is no
				// data.
				_columns = _xyData.Count;
			}
			else
			{
				_columns = columnsOverride;
			}
			
			// One row per unit of the normalized range, with any fraction truncated. For example,
			// 0..100 gives 100 rows, and a 205 px window gives (205 - 5) / 100 = 2 px per row.
			_rows = (int)(_normalizedMinMaxY.y - normaliedMinMaxY.x);
			_yIncrementWhenDrawingGrid = (float)((_windowSize.y - _topBorder) / _rows);
			_yIncrementWhenDrawingLabels = (float)((_windowSize.y - _topBorder) / _rows);
			// Integer division: with 100 rows and 5 visible rows, a horizontal line is drawn every
			// 20 rows. Fewer rows than numRowsInGraph gives a line on every row.
			_spacingWhenDrawingGrid = Mathf.Max(1, _rows / numRowsInGraph);
			// Label step in real units, for example 0..25000 over 5 rows gives 5000. A range below
			// numRowsInGraph truncates to 0, which leaves OnGUI drawing nothing.
			_spacingWhenDrawingLabels = (int)((_minMaxYForLabels.y - _minMaxYForLabels.x) / numRowsInGraph);
		
			// MakeGrid must run first because it sets _lineSize, which DrawGraph uses for bar
			// width and position.
			MakeGrid(_rows, _columns);
			if (_xyData.Count > 0) DrawGraph();	
			
			// get camera back to standard depth
			Camera graphCamera = GameObject.Find("VectorCam").GetComponent<Camera>();
			// Restores depth 10 in case OnGUI had lowered it for overlays.
			graphCamera.depth = 10;
		}
		
		private void DrawGraph()
		{
			// Two points per bar, bottom then top, with room reserved for every column.
			Vector2[] graphPoints = new Vector2[_columns * 2];
			int pointsCounter = 0;
			// Centres each bar in its column: with _lineSize 9, the bar's centre is 5 px from the
			// column's left edge, plus the origin.
			int adjust = (_lineSize >> 1) + 1;
			adjust += (int)_origin.x;
			// draw vertical gridlines for rows
			for (int cnt = 0; cnt < _xyData.Count; cnt++)
			{
				if (_xyData[cnt].isDelta)
				{
					Vector2[] deltaPoints = new Vector2[2];
					deltaPoints[0] = new Vector2(adjust + _xyData[cnt].x * (_lineSize + 1), _origin.y); 
					// Bar height is the value above the normalized minimum times the row height.
					// For example, y 50 with minimum 0 and 2 px rows reaches 100 px above the
					// origin.
					deltaPoints[1] = new Vector2(adjust + _xyData[cnt].x * (_lineSize + 1), _origin.y + (_xyData[cnt].y - _normalizedMinMaxY.x) * _yIncrementWhenDrawingGrid);
					_deltaLine = new VectorLine("Delta", deltaPoints, null, _lineSize);
					_deltaLine.SetColor(_graphDeltaCol);
					// Depths stack the layers: grid at the base depth, delta bars one above, body
					// bars two above.
					_deltaLine.depth = _baseDepth + 1;
					_deltaLine.Draw();
				}
				else
				{
					graphPoints[pointsCounter++] = new Vector2(adjust + _xyData[cnt].x * (_lineSize + 1), _origin.y); 
					graphPoints[pointsCounter++] = new Vector2(adjust + _xyData[cnt].x * (_lineSize + 1), _origin.y + (_xyData[cnt].y - _normalizedMinMaxY.x) * _yIncrementWhenDrawingGrid);
				}
			}
			
			_graphLine = new VectorLine("Graph", graphPoints, null, _lineSize);
			_graphLine.SetColor(_graphBodyCol);
			_graphLine.depth = _baseDepth + 2;
			_graphLine.Draw();			
		}
		
		private void MakeGrid(int rows, int cols)
		{
			// make a grid
			Vector2[] gridPoints = new Vector2[(cols + 1) * 2 + (rows / _spacingWhenDrawingGrid + 1) * 2];
			_gridLine = new VectorLine("Grid", gridPoints, null, 1);
			// The window width left after one gap per column is shared equally. For example, 440
			// px and 40 columns give (440 - 40) / 40 = 10. This replaces the default _lineSize.
			int lineSize = (int)((_windowSize.x - (cols * _gapSize)) / cols);
			_lineSize = lineSize;
			// draw vertical gridlines for rows
			int pointsCounter = 0;
			float yPosition = _origin.y + (rows * _yIncrementWhenDrawingGrid);
			for (int cnt = 0; cnt < cols + 1; cnt++)
			{
				gridPoints[pointsCounter++] = new Vector2(_origin.x + cnt * (lineSize + _gapSize), _origin.y);
				gridPoints[pointsCounter++] = new Vector2(_origin.x + cnt * (lineSize + _gapSize), yPosition);
			}
			
			// draw horizontal gridlines for columns
			float xPosition = _origin.x + cols * (lineSize + _gapSize);
			// Steps by the grid spacing, so 100 rows at spacing 20 give lines at 0, 20 … 100. That
			// is six lines, matching the rows / spacing + 1 slots reserved above.
			for (int cnt = 0; cnt < rows + 1; cnt += _spacingWhenDrawingGrid)
			{
				gridPoints[pointsCounter++] = new Vector2(_origin.x, _origin.y + cnt * _yIncrementWhenDrawingGrid);
				gridPoints[pointsCounter++] = new Vector2(xPosition, _origin.y + cnt * _yIncrementWhenDrawingGrid);
			}
			
			
			_gridLine.SetColor(_gridCol);
			_gridLine.lineWidth = 1;
			_gridLine.depth = _baseDepth + 0;
			_gridLine.Draw();
		}
		
		public void DestroyGraph()
		{
			VectorLine.Destroy(ref _gridLine);
			VectorLine.Destroy(ref _graphLine);
			VectorLine.Destroy(ref _deltaLine);
			
			// The camera is found by name and destroyed only if it still exists.
			GameObject vcam = GameObject.Find("VectorCam");
			if (vcam != null)
			{
				GameObject.DestroyImmediate(vcam);
			}
		}
		
		/// <summary>
		/// _spacingWhenDrawingLabels also serves as the check OnGUI uses to tell whether a graph
		/// has been built.
		/// </summary>
		private int _spacingWhenDrawingGrid = 0, _spacingWhenDrawingLabels;
		private float _yIncrementWhenDrawingGrid, _yIncrementWhenDrawingLabels;
		
		private int _rows, _columns;
		private Vector2 _origin, _normalizedMinMaxY, _minMaxYForLabels, _windowSize;
		private Color32 _gridCol,  _graphBodyCol, _graphDeltaCol;
		
		/// <summary>
		/// Bar width in pixels; MakeGrid overwrites it, and the column pitch is this plus _gapSize.
		/// </summary>
		private int _lineSize = 9;
		private const float _gapSize = 1;
		private int _textHeight = 10;
		private const float _topBorder = 5;
		
		private int _baseDepth = 0;
		
		private List<XYPairs> _xyData = new List<XYPairs>();
		
		private GraphPlotter _graphPlotter;
	}
}
