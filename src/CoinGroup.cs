/*
 * Shows the first count children and hides the rest; any count at or above the child count shows
 * all of them.
 */
using UnityEngine;

public class CoinGroup : MonoBehaviour {
	public void InitGroup(int count){
		for (int i = 0; i < transform.childCount; i++)
			transform.GetChild (i).gameObject.SetActive (i < count);
	}
}
