/// <summary>
/// Maps a space agency to its rival: NASA and Soviet map to each other, GSA maps to itself, and any
/// other value yields SpaceAgencyUndefined. The mapping is static, so no instance is needed.
/// </summary>
public class SpaceAgency
{
    public SpaceAgency()
    {
    }

    public static SpaceAgencyT GetOpposingSpaceAgency( SpaceAgencyT spaceAgency )
    {
        SpaceAgencyT opposingSpaceAgency = SpaceAgencyT.SpaceAgencyUndefined;

        switch ( spaceAgency )
        {
            case SpaceAgencyT.GSA:
                opposingSpaceAgency = SpaceAgencyT.GSA;
                break;
            case SpaceAgencyT.NASA:
                opposingSpaceAgency = SpaceAgencyT.Soviet;
                break;
            case SpaceAgencyT.Soviet:
                opposingSpaceAgency = SpaceAgencyT.NASA;
                break;
        }

        return opposingSpaceAgency;
    }
}
