/*
 * Cross-fades between two stacked background objects on a timer. Start loads the image at the
 * current index into both textures. Each time the counter reaches TimeBetweenTransitions, Update
 * picks the next index, loads that image into the texture not currently shown, and plays the two
 * alpha tweens in opposite directions. ClearAndSetNewBackgroundNames swaps in a new name list and
 * forces a transition on the next frame. Textures arrive through AssetsProvider callbacks, so an
 * image can be assigned after its fade has begun.
 */
using System;
using UnityEngine;

public class BackgroundSwitchManager : MonoBehaviour 
{
	#region Private class variables
	private TweenAlpha _tweenAlphaA;
	private TweenAlpha _tweenAlphaB;

	private UITexture _uiTextureA;
	private UITexture _uiTextureB;
	
	private int lastImageIndex;
	private int imageIndex;
	
	private AssetsProvider _assetsProviderScriptRef;
	#endregion

	#region Unity Inspector variables
	public float TimeBetweenTransitions = 6.0f;
	public string AssetBundleNameOrFolderName;
	public string[] BackgroundsNames;
	public bool SwitchBackgroundsRandomly;
	public GameObject BackgroundA;
	public GameObject BackgroundB;
	#endregion
	
	#region Private class variables
	private float _timeCounter;
	
	private bool showingTextureA = true;
	private bool backgroundsLocalScaledHaveBeenSet = true;
	#endregion
	
	#region MonoBehaviour Functions
	void Start()
	{
		CommonObjectsHub commonObjectsHub = GameObject.Find("CommonObjectsHub").GetComponent<CommonObjectsHub>();
		_assetsProviderScriptRef = commonObjectsHub.AssetsProviderScriptRef;
		
		_tweenAlphaA = BackgroundA.GetComponent<TweenAlpha>();
		_tweenAlphaB = BackgroundB.GetComponent<TweenAlpha>();

		_uiTextureA = BackgroundA.GetComponent<UITexture>();
		_uiTextureB = BackgroundB.GetComponent<UITexture>();
		
		// Both textures start on the same image, index 0, so the same picture shows whichever one
		// is visible before the first transition.
		LoadBackgroundTexture(imageIndex, value => { _uiTextureA.mainTexture = (Texture) value; });
		LoadBackgroundTexture(imageIndex, value => { _uiTextureB.mainTexture = (Texture) value; });
	}
	
	void Update()
	{
		_timeCounter += Time.deltaTime;
		
		if(_timeCounter >= TimeBetweenTransitions)
		{
			_timeCounter = 0;
			
			lastImageIndex = imageIndex;
			
			if(SwitchBackgroundsRandomly)
			{
				// Keeps drawing until a different index comes up, unless BackgroundsNames holds
				// no other index.
				do
				{
					imageIndex = UnityEngine.Random.Range(0, BackgroundsNames.Length);
				} while (imageIndex == lastImageIndex && BackgroundsNames.Length > 1);
			}
			else
			{
				// Sequential mode wraps around: with three names, index 2 advances to 3, which is
				// at least the length, so it resets to 0.
				if(++imageIndex >= BackgroundsNames.Length)
				{
					imageIndex = 0;
				}
			}
			
			if(showingTextureA == true)
			{
				LoadBackgroundTexture(imageIndex, value => { _uiTextureB.mainTexture = (Texture) value; });
				
				_tweenAlphaA.Play(true);
				_tweenAlphaB.Play(false);
			}
			else
			{
				LoadBackgroundTexture(imageIndex, value => { _uiTextureA.mainTexture = (Texture) value; });
				
				_tweenAlphaA.Play(false);
				_tweenAlphaB.Play(true);
			}
			
			// Flipped only after the load and tweens, so the next transition loads into the
			// texture that has just faded out.
			showingTextureA = !showingTextureA;
		}
	}
	#endregion
	
	#region Public API Functions
	public void ClearAndSetNewBackgroundNames(string[] newBackgroundNames)
	{
		Array.Resize(ref BackgroundsNames, 0);
		
		for(int i = 0; i < newBackgroundNames.Length; ++i)
		{
			ArrayHelper.AddArrayElement(ref BackgroundsNames, newBackgroundNames[i]);
		}
		
		// Setting the counter to the threshold makes the next Update switch at once to an image
		// from the new list.
		_timeCounter = TimeBetweenTransitions;
	}
	#endregion
	
	#region Private Functions
	private void LoadBackgroundTexture(int index, Action<UnityEngine.Object> result)
	{
		// An index past the end of the list loads nothing, and the texture keeps whatever it
		// showed before.
		if(index < BackgroundsNames.Length)
		{
			// A value containing "/" is treated as a folder path and joined to the image name.
			// Otherwise it is passed as a bundle name, with the image name given separately.
			if(AssetBundleNameOrFolderName.Contains("/"))
			{
				_assetsProviderScriptRef.GetTextureByName(AssetBundleNameOrFolderName + BackgroundsNames[index], BackgroundsNames[index], result);
			}
			else
			{
				_assetsProviderScriptRef.GetTextureByName(AssetBundleNameOrFolderName, BackgroundsNames[index], result);
			}
		}
	}
	#endregion
}
