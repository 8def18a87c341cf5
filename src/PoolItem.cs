/*
 * Recycle deactivates the object and hands it to PoolManager for reuse.
 */
using UnityEngine;

public class PoolItem : MonoBehaviour {
	public string prefabName;

	public void Recycle(){
		gameObject.SetActive (false);
		PoolManager.instance.recycled.Add (this);
	}
}
