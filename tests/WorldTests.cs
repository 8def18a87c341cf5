/*
 * Each test builds a fresh scene through World, with Random seeded to 7 so every test sees the
 * same generated world. The tests then drive WorldGenerator's public methods and check the spawned
 * objects by position, components and pooled prefab name. Created gathers every list the generator
 * tracks, so the reset test can confirm they were all emptied and their objects deactivated.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// One class, so that tests sharing Random and the static instances never run at once.
public class WorldTests {
	static WorldGenerator World(int bestScore = 0){
		Random.InitState (7);
		return Scene.Build (bestScore);
	}

	static GameObject[] Created(WorldGenerator world){
		return world.createdBlocks.Concat (world.createdDetails).Concat (world.createdCoins).Concat (world.createdHearts)
			.Concat (world.createdMountainColliders).ToArray ();
	}

	[Fact]
	public void WakeAndStartHideTheFlag(){
		Assert.False (World ().flag.activeSelf);
	}

	[Fact]
	public void CreateFirstBlocksBuildsMountainsOfNineBlocksARowUnderAFullTop(){
		WorldGenerator world = World ();
		world.CreateFirstBlocks ();
		Assert.InRange (world.createdMountainColliders.Count, 3, 6);
		Assert.True (world.maxHeight >= 18);
		Assert.False (world.flag.activeSelf);
		foreach (GameObject collider in world.createdMountainColliders) {
			MountainProperties mountain = collider.GetComponent<MountainProperties> ();
			GameObject[] blocks = world.createdBlocks.Where (b => b.GetComponent<BlockProperties> ().id == mountain.id).ToArray ();
			// Expects 25 blocks for a mountain's first row and 9 for each row above it; a collider
			// height of 3 means 25 + 2 × 9 = 43 blocks.
			Assert.Equal (25 + (collider.GetComponent<BoxCollider> ().size.y - 1) * 9, blocks.Length);
			// A mountain's top must be one above its highest block.
			Assert.Equal (blocks.Max (b => b.transform.position.y) + 1, mountain.top);
		}
	}

	[Fact]
	public void CreateNewBlockStandsOnTheLastTopOneJumpOn(){
		WorldGenerator world = World ();
		world.CreateFirstBlocks ();
		GameObject last = world.createdMountainColliders.Last ();
		// The collider is centred, so its right edge is its x plus half its width.
		float edge = last.transform.position.x + last.GetComponent<BoxCollider> ().size.x / 2;
		int top = world.maxHeight, before = world.createdBlocks.Count;
		int height = world.CreateNewBlock ();
		GameObject[] blocks = world.createdBlocks.Skip (before).ToArray ();
		Assert.Equal (edge + 0.5f, blocks.Min (b => b.transform.position.x));
		Assert.Equal (top, blocks.Min (b => b.transform.position.y));
		// The top row must be all grass, five deep and jumpSpace wide; jumpSpace 3 gives 15 grass
		// blocks at height top + height - 1.
		Assert.Equal (5 * world.jumpSpace, blocks.Count (b => b.GetComponent<PoolItem> ().prefabName == "grass"
			&& b.transform.position.y == top + height - 1));
		Assert.Equal (new Vector3 (world.jumpSpace, height, 5), world.createdMountainColliders.Last ().GetComponent<BoxCollider> ().size);
	}

	[Fact]
	public void ResetWorldRecyclesEverythingForTheNextWorld(){
		WorldGenerator world = World ();
		// Resetting a world that has created nothing must also work.
		world.ResetWorld ();
		world.CreateFirstBlocks ();
		GameObject[] created = Created (world);
		world.ResetWorld ();
		Assert.Empty (Created (world));
		Assert.All (created, g => Assert.False (g.activeSelf));
		world.CreateFirstBlocks ();
		// The next world's first block must come from the recycled objects.
		Assert.Contains (world.createdBlocks [0], created);
	}

	[Fact]
	public void TheFlagStandsOverTheBestScore(){
		WorldGenerator world = World (12);
		world.CreateFirstBlocks ();
		// x is the left-most block at height 12 and depth 4; the flag must stand half a unit left
		// of it and one unit up.
		float x = world.createdBlocks.Where (b => b.transform.position.y == 12 && b.transform.position.z == 4).Min (b => b.transform.position.x);
		Assert.True (world.flag.activeSelf);
		Assert.Equal (new Vector3 (x - 0.5f, 13, 4), world.flag.transform.position);
	}

	[Fact]
	public void SnowCoversWhatIsAtOrAboveSnowHeight(){
		// snowHeight is static and shared with other tests, so finally restores it to 60.
		WorldGenerator.snowHeight = 10;
		try {
			WorldGenerator world = World ();
			// Each new world starts low again, with no snow left over from the last.
			for (int run = 0; run < 3; run++) {
				world.CreateFirstBlocks ();
				// Blocks at or above height 10 must use the snow material; the rest use the normal
				// one.
				Assert.All (world.createdBlocks, b => Assert.Same (b.transform.position.y >= 10 ? world.atlas_nieve : world.atlas_normal,
					b.GetComponent<MeshRenderer> ().material));
				// A detail sits one above its mountain's top row.
				Assert.All (world.createdDetails, d => Assert.Same (d.transform.position.y > 10 ? world.atlas_nieve_trans : world.atlas_normal_trans,
					d.GetComponentsInChildren<MeshRenderer> () [0].material));
			}
			world.StartSnowEffect ();
			Assert.True (world.snowEffect.GetComponent<Renderer> ().enabled);
			Assert.True (world.snowEffect.GetComponent<ParticleSystem> ().isPlaying);
		} finally {
			WorldGenerator.snowHeight = 60;
		}
	}

	[Fact]
	public void CreateDetailPicksLittleForAShortJumpAndBigForALongOne(){
		WorldGenerator world = World ();
		// A jumpSpace of 1 must pick the bush (Little); 2 must pick the tree (Big).
		world.jumpSpace = 1;
		world.CreateDetail (Vector3.up);
		world.jumpSpace = 2;
		world.CreateDetail (Vector3.up);
		Assert.Equal (new[] { "bush", "tree" }, world.createdDetails.Select (d => d.GetComponent<PoolItem> ().prefabName));
	}

	[Fact]
	public void InitGroupShowsExactlyCountCoins(){
		World ();
		CoinGroup group = PoolManager.Spawn ("coinGroup").GetComponent<CoinGroup> ();
		// The second call must hide coins that the first call showed.
		group.InitGroup (4);
		group.InitGroup (2);
		Assert.Equal (new[] { true, true, false, false, false }, group.gameObject.GetComponentsInChildren<MeshRenderer> ().Select (r => r.gameObject.activeSelf));
	}

	[Fact]
	public void SpawnReusesARecycledObjectOfTheSamePrefabOnly(){
		World ();
		PoolItem grass = PoolManager.Spawn ("grass");
		grass.Recycle ();
		// A recycled grass must not be handed out for dirt, but must be reused for grass and come
		// back active.
		Assert.NotSame (grass, PoolManager.Spawn ("dirt"));
		Assert.Same (grass, PoolManager.Spawn ("grass"));
		Assert.True (grass.gameObject.activeSelf);
	}
}
