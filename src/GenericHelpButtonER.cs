/*
 * Click handler for a help button. It shows either one instruction message or a series of messages
 * that starts at a configured key, titled with the common "INFORMATION" string.
 */
using UnityEngine;
using System;

public class GenericHelpButtonER : WidgetEventReceiver {
	public int NumMessagesToShowAsASeries;
	public string StartMessageKey = string.Empty;
	
	void OnClick() {
		// An empty key makes the click do nothing.
		if( StartMessageKey.Equals( string.Empty ) ) {
			return;
		} 
		
		// Only a count of exactly 1 shows a single message; any other count, including 0, takes
		// the series path.
		if( NumMessagesToShowAsASeries == 1 ) {			
			SceneOrchestratorScriptRef.ShowInstructionMessage( GameWorldScriptRef.GetCommonGameWorldOrUIString( "INFORMATION" ),
			                                                    StartMessageKey,
                                                                GameWorldScriptRef );
		} else {
			SceneOrchestratorScriptRef.ShowSeriesOfMessages( StartMessageKey,
			                                                 GameWorldScriptRef.GetCommonGameWorldOrUIString( "INFORMATION" ),
			                                                 NumMessagesToShowAsASeries,
                                                             GameWorldScriptRef );
		}

	} // OnClick		
} // class
