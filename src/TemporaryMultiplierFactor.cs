/*
 * Holds a multiplier that applies for a set number of seasons and then falls back to 1.
 * SetMultiplierFactorAndNumberOfSeasons starts it, and each UpdateNumberSeasonsRemaining call
 * counts one season off. The values are saved as attributes on an XML element named after the
 * multiplier, so that name must be a valid XML element name.
 */
using System.Xml;

public class TemporaryMultiplierFactor
{
    public string TemporaryMultiplierFactorName;
    public float MultiplierFactor;
    public int OriginalNumberOfSeasons;
    public int NumberOfSeasonsRemaining;
    
    

    public TemporaryMultiplierFactor( string temporaryMultiplierFactorName )
    {
        TemporaryMultiplierFactorName = temporaryMultiplierFactorName;
        MultiplierFactor = 1f;
        OriginalNumberOfSeasons = NumberOfSeasonsRemaining = 0;
    }
    

    public void SetMultiplierFactorAndNumberOfSeasons( float multiplierFactor, int numberOfSeasons )
    {
        MultiplierFactor = multiplierFactor;
        OriginalNumberOfSeasons = NumberOfSeasonsRemaining = numberOfSeasons;        
    }



    /// <summary>
    /// For a factor of 1.5 set for 2 seasons, the first call leaves 1.5 with 1 season left, and the
    /// second resets the factor to 1 with both counts at 0. The reset only happens when the count
    /// lands exactly on zero.
    /// </summary>
    public void UpdateNumberSeasonsRemaining()
    {
        --NumberOfSeasonsRemaining;

        if ( NumberOfSeasonsRemaining == 0 )
        {
            // Back to default value if we used up all seasons.
            MultiplierFactor = 1f;
            OriginalNumberOfSeasons = NumberOfSeasonsRemaining = 0;
        }
    }


    public XmlElement SaveData( XmlDocument doc )
    {
        XmlElement tempMultFactorXmlElem = doc.CreateElement( TemporaryMultiplierFactorName );

        tempMultFactorXmlElem.SetAttribute( "MultiplierFactor",
                                            MultiplierFactor.ToString() );

        tempMultFactorXmlElem.SetAttribute( "OriginalNumberOfSeasons",
                                            OriginalNumberOfSeasons.ToString() );
        
        tempMultFactorXmlElem.SetAttribute( "NumberOfSeasonsRemaining",
                                            NumberOfSeasonsRemaining.ToString() );

        return tempMultFactorXmlElem;
    }

    
    
    /// <summary>
    /// The element name is not read back, so the name stays whatever the constructor was given.
    /// </summary>
    public void LoadData( System.Xml.XmlNode xmlNode )
    {
        if ( ( xmlNode as XmlElement ).HasAttribute( "MultiplierFactor" ) )
        {
            MultiplierFactor = float.Parse( xmlNode.Attributes[ "MultiplierFactor" ].InnerText );
        }
        else // The old spelling.
        {
            MultiplierFactor = float.Parse( xmlNode.Attributes[ "MultiplierFacator" ].InnerText );
        }

        OriginalNumberOfSeasons = int.Parse( xmlNode.Attributes[ "OriginalNumberOfSeasons" ].InnerText );
        
        NumberOfSeasonsRemaining = int.Parse( xmlNode.Attributes[ "NumberOfSeasonsRemaining" ].InnerText );
    }
}
