/*
 * Collects distinct names from a set of images into a list and writes each image's position into a
 * caller-supplied table.
 */
using UnityEngine;
using System.Collections.Generic;


public class MsnAnimsBundlesLocalizer :MonoBehaviour
{
    void  Start()
    {
    }
	
    public List<string> GetAllAssetBundlesNamesRequiredForImages(HashSet<string> images, Dictionary<string, int> imagesToAssetBundlesMappingTable)
    {
        HashSet<string> assetBundlesNamesSet = new HashSet<string>();

        foreach (string imageName in images)
        {
            if (!assetBundlesNamesSet.Contains(imageName))
                assetBundlesNamesSet.Add(imageName);
        }

        List<string> bundlesNameList = new List<string>();
        foreach (string bundleName in assetBundlesNamesSet)
        {
            bundlesNameList.Add(bundleName);
        }

        // Indices follow the set's enumeration order, e.g. three images get 0, 1, 2.
        int index = 0;
        foreach (string imageName in images)
        {
            // Add throws if the table already holds this image name.
            imagesToAssetBundlesMappingTable.Add(imageName, index);
            index++;
        }

        return bundlesNameList;
    }
}
