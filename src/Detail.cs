/// <summary>
/// Pairs a detail size type with the pool prefab name spawned for it.
/// </summary>
[System.Serializable]
public class Detail {
	public WorldGenerator.DetailType detailType;
	public string prefabName;
}
