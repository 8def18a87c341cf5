/// <summary>
/// Pairs a block type with the pool prefab name spawned for it.
/// </summary>
[System.Serializable]
public class Block {
	public WorldGenerator.BlockType blockType;
	public string prefabName;
}
