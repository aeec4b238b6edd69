// Stands in for the Graph Maker asset's line series: the points only, draws nothing.
using System.Collections.Generic;
using UnityEngine;

public class WMG_Series : MonoBehaviour
{
	public List<Vector2> pointValues = new List<Vector2>();
}
