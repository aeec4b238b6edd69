/*
 * Resets this object's local scale to one on every axis in Awake.
 */
using UnityEngine;

public class ScalerAtlasElements : MonoBehaviour
{
	void Awake()
	{
		transform.localScale = new Vector3(1f, 1f, 1f);
	}
}
