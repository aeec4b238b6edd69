/*
 * Holds text assets assigned in the inspector and returns them by asset name. It looks names up in
 * a name-to-index map that Awake builds.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScriptsContainer : MonoBehaviour {
	public TextAsset[] m_ScriptsTextAssets;

	private Dictionary<string, int> m_ScriptsTextAssetsIndices;

	protected void Awake() {
		m_ScriptsTextAssetsIndices = new Dictionary<string, int>();
		int t_Counter = 0;
		foreach( TextAsset t_NextScript in m_ScriptsTextAssets ) {
			// Dictionary.Add throws on a repeated name, so two assets with the same name make
			// Awake fail.
			m_ScriptsTextAssetsIndices.Add( t_NextScript.name, t_Counter );
			t_Counter++;
		} // foreach
	} // Awake

	public TextAsset GetScript( string ScriptFileName ) {
		return m_ScriptsTextAssets[ GetScriptIndex( ScriptFileName ) ];
	}

	protected int GetScriptIndex( string ScriptTextAssetName ) {
		int t_TextAssetIndex;
		if( m_ScriptsTextAssetsIndices.TryGetValue( ScriptTextAssetName, out t_TextAssetIndex ) ) {
			return t_TextAssetIndex;
		} else {
			Debug.LogError( "Text asset " + ScriptTextAssetName + " not found!" );
			// An unknown name is logged and falls back to index 0, so GetScript returns the first
			// asset instead of failing.
			return 0;
		}
	} // GetScriptIndex
} // ScriptsContainer
