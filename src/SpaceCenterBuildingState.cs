/*
 * Tracks one space-center building's progress as a state, either in construction/upgrading or
 * normal, plus an index number where 0 means not yet built and 1 or 2 a built level. A season
 * countdown is also kept, but this class only stores and saves it. Setters fix state and index
 * together, the query methods read them, and SaveData/LoadData round-trip all four fields as XML
 * attributes.
 */
using System;
using System.Xml;

public class SpaceCenterBuildingState
{
    /// <summary>
    /// InConstructionOrUpgrading is 0, so an object left with default fields reads as under
    /// construction at index 0 until a state is set.
    /// </summary>
    public enum SpaceCenterBuildingStateT { InConstructionOrUpgrading = 0,
                                            NormalState = 1  };

    
    
    
    public SpaceComplexDataManager.SpaceCenterBuildingsType SpaceCenterBuildingType;
    public SpaceCenterBuildingStateT SpaceCenterBuildingsState;
    public int CurrentStateIndexNumber;
    public int SeasonsRemainingBeforeMovingToNextState;



    public SpaceCenterBuildingState()
    {
    }



    public SpaceCenterBuildingState( SpaceComplexDataManager.SpaceCenterBuildingsType spaceCenterBuildingType )
    {
        this.SpaceCenterBuildingType = spaceCenterBuildingType;
    }



    /// <summary>
    /// Normal state prints the index number, such as "2"; in construction it prints "Building" at
    /// index 0 and "Upgrading" at any other index.
    /// </summary>
    public string SpaceCenterBuildingStateAsString()
    {
        string strVal = string.Empty;

        if ( SpaceCenterBuildingsState == SpaceCenterBuildingStateT.NormalState )
        {
            strVal = CurrentStateIndexNumber.ToString();
        }
        else if ( SpaceCenterBuildingsState == SpaceCenterBuildingStateT.InConstructionOrUpgrading )
        {
            if ( CurrentStateIndexNumber == 0 )
            {
                strVal = "Building";
            }
            else
            {
                strVal = "Upgrading";
            }
        }

        return strVal;
    }



    public void SetStateAndCurrentStateIndexNumber( SpaceCenterBuildingStateT spaceCenterBuildingsState,
                                                    int currentStateIndexNumber )
    {
        this.SpaceCenterBuildingsState = spaceCenterBuildingsState;
        this.CurrentStateIndexNumber = currentStateIndexNumber;
    }



    /// <summary>
    /// Normal state at index 0 stands for a building whose construction has not started.
    /// </summary>
    public void SetStateNotConstructed()
    {
        SetStateAndCurrentStateIndexNumber( SpaceCenterBuildingStateT.NormalState, 0 );
    }



    public void SetStateOne()
    {
        SetStateAndCurrentStateIndexNumber( SpaceCenterBuildingStateT.NormalState, 1 );
    }



    public void SetStateTwo()
    {
        SetStateAndCurrentStateIndexNumber( SpaceCenterBuildingStateT.NormalState, 2 );
    }


    
    public bool ConstructionHasNotBegunYet()
    {
        return (     SpaceCenterBuildingsState == SpaceCenterBuildingStateT.NormalState
                  && CurrentStateIndexNumber   == 0 );
    }
    
    
    
    public bool IsUnderConstruction()
    {
        return (    ( SpaceCenterBuildingsState == SpaceCenterBuildingStateT.InConstructionOrUpgrading )
                 && ( this.CurrentStateIndexNumber == 0 ) );
    }
    
    
    
    /// <summary>
    /// Checks only the index, so a building being upgraded from level 1 (InConstructionOrUpgrading,
    /// index 1) still counts as constructed.
    /// </summary>
    public bool HasBeenConstructed()
    {
        return ( CurrentStateIndexNumber >= 1 );
    }
    
    
    
    public XmlElement SaveData( XmlDocument doc )
    {
        XmlElement spaceCenterBuildingStateXmlElem = doc.CreateElement( "SpaceCenterBuildingState" );

        spaceCenterBuildingStateXmlElem.SetAttribute( "SpaceCenterBuildingType",
                                                      SpaceCenterBuildingType.ToString() );
        
        spaceCenterBuildingStateXmlElem.SetAttribute( "SpaceCenterBuildingsState",
                                                      SpaceCenterBuildingsState.ToString() );
        
        // The index is saved under the attribute name NormalStateIndexNumber in both states, and
        // LoadData reads that same name.
        spaceCenterBuildingStateXmlElem.SetAttribute( "NormalStateIndexNumber",
                                                      CurrentStateIndexNumber.ToString() );

        spaceCenterBuildingStateXmlElem.SetAttribute( "SeasonsRemainingBeforeMovingToNextState",
                                                      SeasonsRemainingBeforeMovingToNextState.ToString() );

        return spaceCenterBuildingStateXmlElem;
    }
    
    
    
    /// <summary>
    /// Enums are parsed by name, matching the ToString output of SaveData. A missing attribute
    /// makes the Attributes lookup return null, and the InnerText access then throws.
    /// </summary>
    public void LoadData( XmlNode xmlNode )
    {
        SpaceCenterBuildingType = (SpaceComplexDataManager.SpaceCenterBuildingsType)
                                  Enum.Parse( typeof( SpaceComplexDataManager.SpaceCenterBuildingsType ),
                                              xmlNode.Attributes[ "SpaceCenterBuildingType" ].InnerText );

        SpaceCenterBuildingsState = (SpaceCenterBuildingStateT)
                                    Enum.Parse( typeof( SpaceCenterBuildingStateT ),
                                                xmlNode.Attributes[ "SpaceCenterBuildingsState" ].InnerText );

        CurrentStateIndexNumber = int.Parse( xmlNode.Attributes[ "NormalStateIndexNumber" ].InnerText );

        SeasonsRemainingBeforeMovingToNextState = int.Parse( xmlNode.Attributes[ "SeasonsRemainingBeforeMovingToNextState" ].InnerText );
    }
}
