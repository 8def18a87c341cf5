/*
 * Tags a spawned block with its mountain's id and its Block entry.
 */
using UnityEngine;

public class BlockProperties : MonoBehaviour {
	public int id;
	public Block block;

	public void Init(int id, Block b){
		this.id = id;
		block = b;
	}
}
