/*
 * Awake stores the farm statically; its selectedSkin carries the best score.
 */
using UnityEngine;

public class FarmController : MonoBehaviour {
	public static FarmController instance;
	public Skin selectedSkin;

	void Awake(){
		instance = this;
	}
}
