/*
 * Lists the game modes and sorts them into single-player and multiplayer groups.
 */
using UnityEngine;

/// <summary>
///This class holds the possible modes of the game.
/// </summary>
public class GameModeT
{
    public enum GameMode
    {
        GameModeUndefined = -1,
        CampaignGSA = 0,
        CampaignRTTM = 1,
        Sandbox = 2,
        MultiplayerColdWar = 3,
        MultiplayerFreeform = 4
    }

    /// <summary>
    /// GameModeUndefined belongs to neither group, so this and IsMultiplayerGameMode both return
    /// false for it.
    /// </summary>
    public static bool IsSinglePlayerGameMode(GameMode gameMode)
    {
        return (gameMode == GameMode.CampaignGSA || gameMode == GameMode.CampaignRTTM || gameMode == GameMode.Sandbox);
    }

    public static bool IsMultiplayerGameMode(GameMode gameMode)
    {
        return (gameMode == GameMode.MultiplayerColdWar || gameMode == GameMode.MultiplayerFreeform);
    }

    public static bool IsCampaignRTTMGameMode(GameMode gameMode)
    {
        return (gameMode == GameMode.CampaignRTTM);
    }

    /// <summary>
    /// Any value other than ColdWar maps to MultiplayerFreeform.
    /// </summary>
    public static GameMode ConvertFromMPGameMode(MPGameModeT mpGameMode)
    {
        return (mpGameMode == MPGameModeT.ColdWar ? GameMode.MultiplayerColdWar : GameMode.MultiplayerFreeform);
    }
}
