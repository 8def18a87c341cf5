/*
 * Spawn reuses a recycled item with the same prefab name if one exists. Otherwise it instantiates
 * the registered prefab of that name and stamps the name on the copy. Either way the item is
 * returned active. Awake must have run first to set instance and the recycled list.
 */
using UnityEngine;
using System.Collections.Generic;

public class PoolManager : MonoBehaviour {
	public static PoolManager instance;
	public List<GameObject> prefabs;
	public List<PoolItem> recycled;

	void Awake(){
		instance = this;
		recycled = new List<PoolItem> ();
	}

	public static PoolItem Spawn(string prefabName){
		PoolItem item = instance.recycled.Find (p => p.prefabName == prefabName);
		if (item != null) {
			instance.recycled.Remove (item);
		} else {
			item = Instantiate (instance.prefabs.Find (p => p.name == prefabName)).GetComponent<PoolItem> ();
			item.prefabName = prefabName;
		}
		item.gameObject.SetActive (true);
		return item;
	}
}
