/*
 * Init records a mountain's top height and the id its blocks share.
 */
using UnityEngine;

public class MountainProperties : MonoBehaviour {
	public float top;
	public int id;

	public void Init(float top, int id){
		this.top = top;
		this.id = id;
	}
}
