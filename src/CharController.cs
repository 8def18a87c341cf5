/*
 * Awake stores the most recently awakened controller in the static instance.
 */
using UnityEngine;

public class CharController : MonoBehaviour {
	public static CharController instance;

	void Awake(){
		instance = this;
	}
}
