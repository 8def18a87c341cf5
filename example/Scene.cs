/*
 * Builds every prefab as a PoolItem and registers them by name with the PoolManager. It also
 * creates the player, and a farm whose Skin holds the best score. Finally it fills in every
 * reference and table the WorldGenerator reads: collider prefab, flag, snow effect, four
 * materials, hearts curve, blocks and details. Awake goes to all six scene objects before Start
 * goes to any. That order puts the static instances set in Awake in place before the first Start
 * runs.
 */
using System.Collections.Generic;
using UnityEngine;
using static WorldGenerator;

// The engine's part: builds what the scene and its prefabs would hold, then sends Awake and Start.
public static class Scene {
	public static WorldGenerator Build(int bestScore){
		// The five children are the coins that CoinGroup.InitGroup shows or hides.
		GameObject coinGroup = Prefab ("coinGroup", 5);
		coinGroup.AddComponent<CoinGroup> ();
		GameObject pool = new GameObject ("pool");
		// Spawn looks prefabs up by GameObject name, so these names must match the prefabName
		// strings in the Block and Detail entries below.
		pool.AddComponent<PoolManager> ().prefabs = new List<GameObject> {
			BlockPrefab ("grass"), BlockPrefab ("dirt"), Prefab ("bush", 1), Prefab ("tree", 1), coinGroup, Prefab ("hmc_heart")
		};
		GameObject player = new GameObject ("player");
		player.AddComponent<CharController> ();
		GameObject farm = new GameObject ("farm");
		farm.AddComponent<FarmController> ().selectedSkin = new Skin { bestScore = bestScore };

		WorldGenerator generator = new GameObject ("world").AddComponent<WorldGenerator> ();
		generator.colliderPrefab = new GameObject ("mountainCollider");
		generator.colliderPrefab.AddComponent<BoxCollider> ();
		generator.colliderPrefab.AddComponent<MountainProperties> ();
		generator.flag = new GameObject ("flag");
		generator.snowEffect = new GameObject ("snowEffect");
		generator.snowEffect.AddComponent<ParticleSystem> ();
		// The snow renderer starts disabled; StartSnowEffect is expected to turn it on.
		generator.snowEffect.AddComponent<Renderer> ().enabled = false;
		generator.atlas_normal = new Material ("atlas_normal");
		generator.atlas_normal_trans = new Material ("atlas_normal_trans");
		generator.atlas_nieve = new Material ("atlas_nieve");
		generator.atlas_nieve_trans = new Material ("atlas_nieve_trans");
		// Rises linearly from 0.1 at 0 to 0.5 at 100; for example, 50 gives 0.3.
		generator.heartsCurve = AnimationCurve.Linear (0, 0.1f, 100, 0.5f);
		generator.blocks = new List<Block> {
			new Block { blockType = BlockType.Grass, prefabName = "grass" },
			new Block { blockType = BlockType.Dirt, prefabName = "dirt" }
		};
		generator.details = new List<Detail> {
			new Detail { detailType = DetailType.Little, prefabName = "bush" },
			new Detail { detailType = DetailType.Big, prefabName = "tree" }
		};

		GameObject[] scene = { pool, player, farm, generator.gameObject, generator.flag, generator.snowEffect };
		foreach (string message in new[] { "Awake", "Start" })
			foreach (GameObject g in scene)
				g.SendMessage (message);
		return generator;
	}

	/// <summary>
	/// Each child is named after the prefab plus its index, as in bush0, and carries one
	/// MeshRenderer.
	/// </summary>
	static GameObject Prefab(string name, int children = 0){
		GameObject g = new GameObject (name);
		g.AddComponent<PoolItem> ();
		for (int i = 0; i < children; i++)
			new GameObject (name + i).AddComponent<MeshRenderer> ().transform.SetParent (g.transform);
		return g;
	}

	/// <summary>
	/// The MeshRenderer sits on the root here, where Program reads a block's material, while
	/// details are read through their first child renderer.
	/// </summary>
	static GameObject BlockPrefab(string name){
		GameObject g = Prefab (name);
		g.AddComponent<MeshRenderer> ();
		g.AddComponent<BlockProperties> ();
		return g;
	}
}
