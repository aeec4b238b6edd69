/*
 * Overlay shown while connecting to the PBEM server. Every frame it rebuilds its label from the
 * localized connecting text, a whole-second elapsed count and the localized seconds word. The
 * count comes from a timer that only grows, so the number rises as long as the overlay keeps
 * updating.
 */
using UnityEngine;                                                                                                                    
using System.Xml.Serialization;                                                                                           
                                                                                                                                      
public class WorldMapConnectingToPBEMOverlay : UIScreenOrOverlay                                                                      
{                                                                                                                                     
    public UILabel MessageLabel;                                                                                                      

    /// <summary>
    /// Seconds accumulated from frame deltas since the overlay began updating; never reset in this
    /// class.
    /// </summary>
    private float _timeCounter = 0.0f;                                                                                                
                                                                                                                                      
    protected override void Update()                                                                                                  
    {                                                                                                                                 
        base.Update();                                                                                                                
        _timeCounter += Time.deltaTime;                                                                                               
        // The cast truncates, so 2.9 seconds shows as 2.
        MessageLabel.text = GameWorldScriptRef.GetCommonGameWorldOrUIString("CONNECTING_TO_PBEM_SERVER") + " " + ((int)_timeCounter).ToString() + " " + GameWorldScriptRef.GetCommonGameWorldOrUIString("SEC_S"); 
    }                                                                                                                                 
}                                                                                                                                     
