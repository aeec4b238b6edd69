/*
 * Repeatedly unloads unused Unity assets. Update starts one unload coroutine at a time, and the
 * flag is set again only after the unload finishes and three more seconds pass.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//Obfuscator: Name Change Ready
#pragma warning disable 414
public class ResourcesGarbageCollector : MonoBehaviour
{
	//Field Region
	#region FIELD
	private bool _runCleanup = true;
	#endregion
	
	//Property Region
	
	#region Constructor
	#endregion
	
	//Method Region
	#region GAMELOOP
	private void Update()
	{
		if (this._runCleanup == true)
		{
			// Cleared before starting, so later frames don't launch overlapping unloads.
			this._runCleanup = false;
		    this.StartCoroutine(this.RunUnloadUnusedAssets());
		}
	}
	#endregion
	
	#region Logic
	private IEnumerator RunUnloadUnusedAssets ()
    {
       AsyncOperation async = Resources.UnloadUnusedAssets();
        yield return async;
        yield return new WaitForSeconds(3);        
        this._runCleanup = true;
    }
	#endregion
}
#pragma warning restore 414
