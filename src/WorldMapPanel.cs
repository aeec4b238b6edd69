/*
 * Holds the world map's background texture plus arrays of buildings, launch pad textures and
 * frames.
 */
using UnityEngine;

public class WorldMapPanel : MonoBehaviour {

    public UITexture WorldMapBackgroundTexture;

    public GameObject[] SpaceCenterBuildings;
    public UITexture[] LaunchPadsTextures;

    public GameObject[] BuildingsFrames;

    public GameObject BuildingReference;

}
