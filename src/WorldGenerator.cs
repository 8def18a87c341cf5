using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class WorldGenerator : MonoBehaviour {
	public static WorldGenerator instance;
	public GameObject colliderPrefab;
	//srtucture to load subgrid piece prefabs
	public List<Block> blocks;
	public List<Detail> details;
	public List<GameObject>createdBlocks;
	public List<GameObject>createdDetails;
	public List<GameObject>createdCoins;
	public List<GameObject>createdHearts;
	public List<GameObject>createdMountainColliders;
	public int maxHeight;
	public GameObject flag;
	public enum BlockType {Grass, Dirt};

	public Material atlas_normal,atlas_normal_trans, atlas_nieve,atlas_nieve_trans;
	public bool snowing = false;
	public GameObject snowEffect;
	public bool effectEnabled = false;

	public AnimationCurve heartsCurve;
	public enum DetailType{Little, Big};
	int mountainCount = 1;

	//la coordenada origen donde se creará la primera pieza,
	//cada pieza siguiente se creará a continuación en el eje X
	Vector3 zeroPosition = new Vector3(0.5f, 0, 0.5f);

	//tamaño de los bloques en el eje X y Z (pero siempre son cubos)
	public int blockScale = 1;
	//longitud del salto en el eje X
	public float jumpSpace = 1.5f;

	bool createWorldDetails = true;

	//variables to control snow height
	static public int snowHeight = 60;


	void Awake(){
		instance = this;
		createdBlocks = new List<GameObject> ();
		createdCoins = new List<GameObject> ();
		createdDetails = new List<GameObject> ();
		createdHearts = new List<GameObject> ();
		createdMountainColliders = new List<GameObject>();
	}

	void Start(){
		flag.SetActive (false);
	}

	public void CreateFirstBlocks(){
		zeroPosition = new Vector3 (0.5f, 0, 0.5f);
		//el número de bloques de altura para crear (en base a 1)
		int i = 0;
		maxHeight = 0;
		mountainCount = 1;
		snowing = false;
		ResetWorld ();
		// Stops once the total height reaches 18, so this makes 3 to 6 mountains.
		while(i<18){
			int newHeight = instance.CreateNewBlock ();
			i+=newHeight;
		}
	}

	public void ResetWorld(){
		if (createdBlocks.Count != 0) {
			foreach (GameObject block in createdBlocks) {
				block.GetComponent<PoolItem> ().Recycle ();
			}
			createdBlocks.Clear ();
		}

		if (createdDetails.Count != 0) {
			foreach (GameObject gO in createdDetails) {
				gO.GetComponent<PoolItem> ().Recycle ();
			}
			createdDetails.Clear ();
		}
		if (createdCoins.Count != 0) {
			foreach (GameObject coin in createdCoins) {
				coin.GetComponent<PoolItem> ().Recycle ();
			}
			createdCoins.Clear ();
		}
		if (createdHearts.Count != 0) {
			foreach (GameObject heart in createdHearts) {
				heart.GetComponent<PoolItem> ().Recycle ();
			}
			createdHearts.Clear ();
		}
		if (createdMountainColliders.Count != 0) {
			// Colliders come from Instantiate, not the pool, so they are destroyed.
			for (int i = createdMountainColliders.Count - 1; i >= 0; i--)
				Destroy (createdMountainColliders [i]);
			createdMountainColliders.Clear ();
		}
	}

	public Block GetBlockOfType(BlockType type){
		return blocks.Find (b => b.blockType == type);
	}

	public int CreateNewBlock(){
		// The integer overload excludes the max, so jumpSpace is only ever 1 or 2. CreateDetail's
		// exact comparison with 1 relies on this.
		jumpSpace = Random.Range (1, 3);
		// Height is 3 to 6 blocks.
		int newHeight = Random.Range (3, 7);
		CreateBlockOfTypeAndSize (mountainCount, 5, newHeight);
		// zeroPosition.y still holds this mountain's base, so the centre sits half its height
		// above it.
		Vector3 colliderPos = new Vector3 (zeroPosition.x + jumpSpace / 2, zeroPosition.y + newHeight / 2f, 2f);
		Vector3 colliderSize = new Vector3 (jumpSpace, newHeight, 5);
		CreateCollider (mountainCount, colliderPos, colliderSize);
		// Raised here so that details, coins and hearts sit on the new top.
		zeroPosition.y += newHeight;
		if (createWorldDetails) {
			if (Random.value > 0.25f) {
				CreateDetail (new Vector3(zeroPosition.x+jumpSpace/2,zeroPosition.y,3.8f));
			}
			if (Random.value > 0.75f) {
				CreateCoinGroup (new Vector3 (zeroPosition.x - 0.65f, zeroPosition.y, CharController.instance.transform.position.z));
			}

			if (Random.value < heartsCurve.Evaluate(mountainCount)) {
				CreateHeart (new Vector3 (zeroPosition.x+.25f, zeroPosition.y, CharController.instance.transform.position.z));
			}

		}

		// x advances only after the placements above, so they use this mountain's column.
		zeroPosition.x += jumpSpace;
		maxHeight += newHeight;

		mountainCount++;

		return newHeight;
	}

	public void StartSnowEffect(){
		effectEnabled = true;
		snowEffect.GetComponent<ParticleSystem> ().GetComponent<Renderer> ().enabled = true;
		snowEffect.GetComponent<ParticleSystem> ().time = 0;
		snowEffect.GetComponent<ParticleSystem> ().Clear ();
		snowEffect.GetComponent<ParticleSystem> ().Play ();
	}

	public void CreateCoinGroup(Vector3 pos){
		GameObject coinGr = PoolManager.Spawn ("coinGroup").gameObject;
		createdCoins.Add (coinGr);
		coinGr.transform.position = pos;

		if (Random.value > 0.8f)
			coinGr.GetComponent<CoinGroup> ().InitGroup (Random.Range (3, 6));
		else
			coinGr.GetComponent<CoinGroup> ().InitGroup (Random.Range (1, 3));
	}

	public void CreateHeart(Vector3 pos){
		GameObject heart = PoolManager.Spawn ("hmc_heart").gameObject;
		heart.transform.position = pos;
		createdHearts.Add (heart);
	}

	public void CreateBlockOfTypeAndSize(int id, int size, int height){
		for(int y = 0; y<height; y++){
			for (int x = 0; x < size; x++) {
				for (int z = 0; z < size; z++) {
					// For every row but the top, only blocks at x == 0 or z == 0 are spawned; the
					// top row is a full 5x5. A height-4 mountain gives 25 + 3 * 9 = 52 blocks.
					if(x>0 && y<height-1 && z>0 && z<size-1 || x>0 && z == size-1 && y<height-1)//no crear los del medio si son altos
						continue;
					Block b;
					//solo crear un bloque de pasto si es el de arriba y es el primero contando
					//con la regla de salto
					if (y == height - 1 && x <= jumpSpace - 1) {
						b = GetBlockOfType (BlockType.Grass);
					} else {
						b = GetBlockOfType (BlockType.Dirt);
					}

					GameObject g = PoolManager.Spawn (b.prefabName).gameObject;
					//instancia la subparte de construccion 
					//coloca el objeto creado en las coordenadas del mundo con un factor de escala

					Vector3 newPos = new Vector3 (zeroPosition.x + blockScale * x, zeroPosition.y + y * blockScale, blockScale * z);
					newPos.x += 0.5f;

					// Heights only rise within a run, so at most one block matches. The flag goes
					// half a block left and one up from it.
					if (Mathf.RoundToInt (newPos.y) == FarmController.instance.selectedSkin.bestScore && FarmController.instance.selectedSkin.bestScore>0
						&& x == 0 && z==4) {
						flag.transform.position = newPos - Vector3.right*0.5f+Vector3.up;
						flag.SetActive (true);
					}
					g.transform.position = newPos;
					

					//usar el material de nieve si la altura alcanza la altura de nieve
					if (Mathf.RoundToInt(newPos.y) >= snowHeight) {
						// Stays set until the next world, so every later detail gets the snow transparent material.
						snowing = true;
						g.GetComponent<MeshRenderer>().material = atlas_nieve;
					} else
						g.GetComponent<MeshRenderer>().material = atlas_normal;

					g.GetComponent<BlockProperties> ().Init (id,b);
					createdBlocks.Add (g);
				}
			}
		}
	}

	public void CreateCollider(int id, Vector3 pos, Vector3 colSize){
		GameObject colli = GameObject.Instantiate (colliderPrefab);
		colli.GetComponent<BoxCollider> ().size = colSize;
		colli.transform.position = pos;
		// Called before zeroPosition.y is raised, so this value is the mountain's top.
		colli.GetComponent<MountainProperties> ().Init (zeroPosition.y + colSize.y, id);
		createdMountainColliders.Add (colli);
	}

	public void CreateDetail(Vector3 pos){
		DetailType filterDetailType = (jumpSpace == 1)?DetailType.Little:DetailType.Big;
		List<Detail>myDetails = details.Where (d => d.detailType == filterDetailType).ToList ();
	
		// Needs at least one detail of each type. An empty filter makes this index fail.
		GameObject detail = PoolManager.Spawn(myDetails[Random.Range (0, myDetails.Count)].prefabName).gameObject;
		detail.transform.position = pos;
		createdDetails.Add (detail);

		foreach(MeshRenderer mr in detail.GetComponentsInChildren<MeshRenderer>()){
			if(snowing)
				mr.material = atlas_nieve_trans;
			else
				mr.material = atlas_normal_trans;
		}
	}

}
