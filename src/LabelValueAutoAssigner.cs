/*
 * Replaces a label's text with a localised string on the first frame in which the GameWorld object
 * can be found. If Key is empty, the label's current text is used as the key.
 */
using System;
using UnityEngine;

public class LabelValueAutoAssigner : MonoBehaviour
{
	public string Key;
	private bool _updateFunctionHasExecutedOnce;

	private void Update ()
	{
		if (!_updateFunctionHasExecutedOnce)
		{
			GameObject gameWorldGO = GameObject.Find("GameWorld");
			GameWorld gameWorld = gameWorldGO != null ? gameWorldGO.GetComponent<GameWorld>() : null;
			// Returns without setting the flag, so the lookup is retried every frame until
			// GameWorld appears.
			if (gameWorld == null)
			{
				Debug.LogError("GameWorld script not found!");
				return;
			}

			UILabel label = gameObject.GetComponent<UILabel>();
			string assignKey = Key.Equals(string.Empty) ? label.text : Key;
			label.text = gameWorld.GetCommonGameWorldOrUIString(assignKey);

			_updateFunctionHasExecutedOnce = true;
		}
	}
}
