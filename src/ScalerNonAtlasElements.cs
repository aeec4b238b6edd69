/*
 * Sets this object's local scale to one half on every axis in Awake.
 */
using UnityEngine;

public class ScalerNonAtlasElements : MonoBehaviour
{
	private void Awake()
	{
		transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
	}
}
