/*
 * Turns a generic rocket ID such as "ROCKET_2" into the matching entry of a given rocket list;
 * other IDs, or any ID when the list is null, come back unchanged.
 */
using System.Collections.Generic;

/// <summary>
/// To translate ids
/// </summary>
public class MissionComponentIDTranslator
{
    public MissionComponentIDTranslator()
    {
    }

    public string ConvertMissionComponentIDFromGenericRocketToMsnCmpID(string genericMissionComponentID, List<string> rocketsForMsnCnfg)
    {
        if (genericMissionComponentID.Contains("ROCKET_") && (rocketsForMsnCnfg != null))
        {
            string[] splitResult = genericMissionComponentID.Split(new char[] { '_' });
            // The number is 1-based: "ROCKET_2" splits into {"ROCKET", "2"} and returns
            // rocketsForMsnCnfg[1].
            return rocketsForMsnCnfg[int.Parse(splitResult[1]) - 1];
        }
        return genericMissionComponentID;
    }
}
