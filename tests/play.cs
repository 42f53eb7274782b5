using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Drives a new run of the example's scene with the example's commands, and reads what the screen
/// shows.
/// </summary>
static class play {

	public static GameController gc { get { return scene.gc; } }
	public static PlayerController pc { get { return scene.pc; } }

	/// <summary>A new run with chance made repeatable; a quiet one has no waves and nothing in the
	/// ship's way but what the test places.</summary>
	public static void start (bool quiet = true) {
		Random.InitState (7);
		scene.start ();
		if (quiet) {
			gc.startWait = 100;
			gc.staticChance = 0;
			gc.lastStar = gc.lastCookie = 1e9f;
			foreach (GameObject g in Runner.Objects.Where (g => g.GetComponent<Collider> () != null && g.transform.parent == null && g.tag != "Player")) {
				Object.Destroy (g);
			}
		}
	}

	public static string does (params string[] commands) {
		foreach (string c in commands) {
			Assert.True (game.command (c), c);
		}
		return game.status ();
	}

	/// <summary>A copy of the prefab dz ahead of the ship, as the game spawns one.</summary>
	public static GameObject put (GameObject prefab, float dz, float x = 0) {
		Vector3 ship = pc.transform.position;
		return (GameObject)Object.Instantiate (prefab, new Vector3 (ship.x + x, ship.y, ship.z + dz), Quaternion.identity);
	}

	/// <summary>An asteroid sent at the ship through a fractal, which is then taken away.</summary>
	public static void element (GameObject fractal) {
		GameObject f = put (fractal, 8);
		put (gc.hazard2 [0], 8);
		does ("wait 0.1");
		Object.Destroy (f);
	}

	public static int count (params string[] tags) {
		return Runner.Objects.Count (g => tags.Contains (g.tag) && g.activeInHierarchy);
	}

	/// <summary>Whether the ship is turned away from level flight.</summary>
	public static bool banked () {
		Quaternion a = Quaternion.Euler (-90, -90, 90), b = pc.transform.rotation;
		return System.Math.Abs (a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w) < 0.999f;
	}

	public static GameObject cookie (string tag) {
		return gc.cookies.First (c => c.tag == tag);
	}
}
