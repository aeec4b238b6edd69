/// <summary>
/// Repeats SceneOrchestrator's in-game base screen prefab constant under PrefabDefines.
/// </summary>
public static class PrefabDefines
{
	public const string InGameBaseScreen = SceneOrchestrator.InGameScreenBaseScreenPrefab;
}
