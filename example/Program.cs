/*
 * Runs a WorldGenerator from the command line. The first argument seeds Random and the second
 * becomes the best score passed to Scene.Build. Each later argument is run as a command, followed
 * by a one-line summary of everything the world holds at that point. An unknown command prints the
 * usage text and skips the summary.
 */
using System;
using System.Linq;
using UnityEngine;

public static class Program {
	const string Usage = "usage: SEED BEST_SCORE (first|new|snow|reset)...";

	public static void Main(string[] args){
		UnityEngine.Random.InitState (int.Parse (args [0]));
		WorldGenerator world = Scene.Build (int.Parse (args [1]));
		foreach (string command in args.Skip (2)) {
			switch (command) {
			case "first": world.CreateFirstBlocks (); break;
			case "new": world.CreateNewBlock (); break;
			case "snow": world.StartSnowEffect (); break;
			case "reset": world.ResetWorld (); break;
			default: Console.WriteLine (Usage); continue;
			}
			// Blocks are counted per prefab and material pair, so a line can read
			// "grass/atlas_normal 12, dirt/atlas_nieve 3".
			var blocks = world.createdBlocks.GroupBy (b => b.GetComponent<PoolItem> ().prefabName + "/" + b.GetComponent<MeshRenderer> ().material.name)
				.Select (g => g.Key + " " + g.Count ());
			var details = world.createdDetails.Select (d => d.GetComponent<PoolItem> ().prefabName + "/" + d.GetComponentsInChildren<MeshRenderer> () [0].material.name);
			// Each entry is the number of visible coins in one group: children whose own object is
			// still active.
			var coins = world.createdCoins.Select (c => c.GetComponentsInChildren<MeshRenderer> ().Count (r => r.gameObject.activeSelf));
			Console.WriteLine ($"{command}: mountains {world.createdMountainColliders.Count}, maxHeight {world.maxHeight}, blocks [{string.Join (", ", blocks)}], "
				+ $"details [{string.Join (", ", details)}], coins [{string.Join (", ", coins)}], hearts {world.createdHearts.Count}, "
				+ $"flag {(world.flag.activeSelf ? world.flag.transform.position : "hidden")}, snow playing {world.snowEffect.GetComponent<ParticleSystem> ().isPlaying}");
		}
	}
}
