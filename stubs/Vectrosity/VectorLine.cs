// Stands in for Vectrosity's VectorLine: keeps what it is given and draws nothing.
using UnityEngine;

namespace Vectrosity
{
	public class VectorLine
	{
		public string name;
		public Vector2[] points2;
		public Material material;
		public float lineWidth;
		public int depth;
		public Color32 color = new Color32(255, 255, 255, 255);

		public VectorLine(string lineName, Vector2[] linePoints, Material lineMaterial, float width)
		{
			name = lineName;
			points2 = linePoints;
			material = lineMaterial;
			lineWidth = width;
		}

		public void SetColor(Color32 lineColor)
		{
			color = lineColor;
		}

		public void Draw()
		{
		}

		public static void Destroy(ref VectorLine line)
		{
			line = null;
		}
	}
}
