using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine is one static world: one test at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Loads the start's scenes into a fresh world and plays the moves that the jobs begin with.
/// </summary>
static class World
{
	public static PlayerScript Player { get { return UnityEngine.Object.FindObjectOfType<PlayerScript> (); } }
	public static GameUIScript UI { get { return GameUIScript._instance; } }

	public static IEnumerable<CircleScript> Circles {
		get { return GameScript._instance._circleLayer.transform.GetComponentsInChildren<CircleScript> ().Where (c => c.gameObject.activeSelf); }
	}

	public static void Load (string scene, bool keepPrefs = false)
	{
		Host.Reset ();
		if (!keepPrefs) PlayerPrefs.path = Path.Combine (Path.GetTempPath (), Guid.NewGuid () + ".txt");
		UnityEngine.Random.seed = 7;
		Scenes.Register ();
		Application.LoadLevel (scene);
		Host.Frame ();
	}

	public static string Run (string command)
	{
		return Program.Run (command);
	}

	/// <summary>
	/// Turns the player to face the next circle, so it lies just beyond the rim, and taps.
	/// </summary>
	public static string Hop ()
	{
		Player._angle = Global.Angle (Player._circle.transform.position, Program.NextCircle ().transform.position);
		return Run ("press Space");
	}

	/// <summary>
	/// Sends an enemy, put on the player's circle, toward it.
	/// </summary>
	public static void SendEnemy ()
	{
		EnemyScript enemy = GameScript._instance._enemyLayer.transform.GetComponentsInChildren<EnemyScript> ().First (e => e.gameObject.activeSelf);
		enemy.Spawn (Player._circle);
		enemy._angle = Player._angle + 20f * Player._direction;
		enemy._direction = -Player._direction;
		Player._circle._actors.Add (enemy);
	}

	/// <summary>
	/// Dies on a sent enemy and waits until the result panel is up.
	/// </summary>
	public static void Die ()
	{
		SendEnemy ();
		Run ("wait 1.5");
	}
}
