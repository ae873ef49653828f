/*
 * Each test drives the game the way a player would, through World: it loads a scene into a fresh
 * world, advances time with "wait", presses keys, clicks buttons, and checks the status string
 * each command returns along with the objects' fields. Tests that begin at "Game" first wait 0.5
 * to 0.6 s so the opening frames are done and the player is circling its first circle. Reg and
 * PlayerPrefs carry state between World.Load calls, so a test sets the Reg fields it relies on
 * after loading.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Wellalin;
using Xunit;

/// <summary>
/// One test a job of JOBS.md, through the start's scenes, frames, keys and buttons.
/// </summary>
public class JobTests
{
	[Fact]
	public void SplashFadesInPlaysTheJingleAndAfterFourSecondsLoadsTheGame ()
	{
		World.Load ("Logo");
		CanvasGroup fade = UnityEngine.Object.FindObjectOfType<Overlay> ().GetComponent<CanvasGroup> ();
		// The clock adds up across commands: 0.25, 0.55, 4.75 and 5.75 s. The fade is halfway at
		// the first, done by the second, and the last two bracket the switch to the Game scene.
		World.Run ("wait 0.25");
		Assert.InRange (fade.alpha, 0.4f, 0.6f);
		Assert.EndsWith ("fade=0.00 sounds=jingle", World.Run ("wait 0.3"));
		Assert.Contains ("scene=Logo", World.Run ("wait 4.2"));
		Assert.Contains ("scene=Game", World.Run ("wait 1"));
	}

	[Fact]
	public void GameStartBuildsTwentyCirclesAndSpawnsThePlayerOnTheFirst ()
	{
		World.Load ("Game");
		string status = World.Run ("wait 0.5");
		CircleScript[] circles = World.Circles.ToArray ();
		// With fresh prefs the best is 0, so the start circle is the only one whose inner text
		// reads "Best\n0".
		CircleScript first = circles.Single (c => c._innerCircle._thisText.text == "Best\n0");
		Assert.Equal (20, circles.Length);
		// Distinct compares the lists by reference, so this checks that each circle owns its own
		// actor list.
		Assert.Equal (20, circles.Select (c => c._actors).Distinct ().Count ());
		Assert.Equal (12f, first._finalScale);
		Assert.Empty (first._actors);
		Assert.Contains (circles, c => c._actors.Any (a => a is EnemyScript));
		Assert.Contains (circles, c => c._actors.Any (a => a is CoinScript));
		Assert.Same (first, World.Player._circle);
		Assert.Same (first.gameObject, UnityEngine.Object.FindObjectOfType<CameraScript> ()._followTarget);
		Assert.StartsWith ("t=", status);
		Assert.Contains ("fade=0.00 score=0 best=0 coins=0 title=1.00", status);
		Assert.True (AudioManager._instance._bgmSource.loop);
		Assert.Equal ("bgm", AudioManager._instance._bgmSource.clip.name);
	}

	[Fact]
	public void TitleClickFadesThePanelOutAndItTakesNoMoreClicks ()
	{
		World.Load ("Game");
		World.Run ("wait 0.5");
		// The status ends with the sounds played during that command, so an empty "sounds=" later
		// means the second click was ignored.
		Assert.EndsWith ("sounds=button", World.Run ("click Title"));
		World.Run ("wait 0.6");
		Assert.Equal (0f, World.UI._titleCanvas.alpha);
		Assert.EndsWith ("sounds=", World.Run ("click Title"));
	}

	[Fact]
	public void PlayerRunsRoundTheRimInSecondsAndATapFlipsIt ()
	{
		World.Load ("Game");
		World.Run ("wait 0.6");
		// Taking the angle only after the opening wait keeps the 1 s window in steady running.
		float angle = World.Player._angle;
		World.Run ("wait 1");
		// Path radius 6 - 0.8 at speed 4: a lap of about 8.2 s, 44 degrees a second.
		Assert.InRange (World.Player._angle - angle, 40f, 48f);
		Assert.Contains ("outside alive", World.Run ("press Space"));
		Assert.Contains ("inside alive", World.Run ("press Space"));
	}

	[Fact]
	public void HopMovesThePlayerOntoTheNextCircleAndItsInnerCircleGrows ()
	{
		World.Load ("Game");
		World.Run ("wait 0.6");
		// Raising the best to 100 stops the hop from passing it. Otherwise it would make a
		// checkpoint, which hides the inner circle whose growth is measured below.
		Reg._hiscore = 100;
		CircleScript next = Program.NextCircle ();
		World.Hop ();
		Assert.Same (next, World.Player._circle);
		Assert.Equal (-1f, World.Player._direction);
		Assert.Equal (1, Reg._score);
		Assert.Same (next.gameObject, UnityEngine.Object.FindObjectOfType<CameraScript> ()._followTarget);
		float size = next._innerCircle._thisCircle.transform.localScale.x;
		World.Run ("wait 0.5");
		// A growth of about 0.1 in 0.5 s gives a local scale rate of roughly 0.2 per second while
		// the player is on the circle.
		Assert.InRange (next._innerCircle._thisCircle.transform.localScale.x - size, 0.09f, 0.11f);

		// The second hop leaves "next", and its inner circle stops growing once the player is
		// gone.
		World.Hop ();
		size = next._innerCircle._thisCircle.transform.localScale.x;
		World.Run ("wait 0.5");
		Assert.Equal (size, next._innerCircle._thisCircle.transform.localScale.x);
		Assert.Equal (2, Reg._score);
	}

	[Fact]
	public void FirstPassOfTheBestSetsACheckpoint ()
	{
		World.Load ("Game");
		World.Run ("wait 0.6");
		CircleScript first = World.Player._circle;
		CircleScript next = Program.NextCircle ();
		// With a best of 0, the very first hop passes it and sets a checkpoint.
		Assert.Contains ("checkpoint", World.Hop ());
		Assert.True (next._isCheckpoint);
		Assert.False (next._innerCircle.gameObject.activeSelf);
		Assert.All (next._actors.OfType<EnemyScript> (), e => Assert.False (e.GetComponent<Collider2D> ().enabled));
		World.Run ("wait 1");
		Assert.False (first.gameObject.activeSelf);
		// The start circle is turned off a second later, yet 20 circles stay active.
		Assert.Equal (20, World.Circles.Count ());
	}

	[Fact]
	public void RunningIntoACoinCountsItOnceAndItShrinksAway ()
	{
		World.Load ("Game");
		World.Run ("wait 0.6");
		// Any active coin from the pool will do; Spawn then moves it onto the player's circle.
		CoinScript coin = GameScript._instance._coinLayer.transform.GetComponentsInChildren<CoinScript> ().First (c => c.gameObject.activeSelf);
		coin.Spawn (World.Player._circle);
		// At about 44 degrees a second the player reaches a point 15 degrees ahead in about 0.34
		// s, inside the 0.5 s wait.
		coin._angle = World.Player._angle + 15f;
		// The trailing space keeps "coins=1" from matching a larger count such as 10.
		Assert.Contains ("coins=1 ", World.Run ("wait 0.5"));
		Assert.Equal (1, Reg._coins);
		// With its collider off, the coin cannot be counted again while it shrinks.
		Assert.False (coin.GetComponent<Collider2D> ().enabled);
		World.Run ("wait 0.5");
		Assert.Equal (0f, coin.transform.localScale.x);
		Assert.Equal (1, Reg._coins);
	}

	[Fact]
	public void DeathShakesTheCameraThenPausesAndOpensTheResultPanel ()
	{
		World.Load ("Game");
		World.Run ("wait 0.6");
		// A count of 4 lets the test check that death saves the coins under "coins", and 4 is
		// below the price of 10.
		Reg._coins = 4;
		World.SendEnemy ();
		string status = "";
		// Stepping in 0.01 s frames, for at most 0.6 s, stops on the frame the Die flag is set, so
		// the status shows the die sound from that frame.
		for (int i = 0; i < 60 && !World.Player._animator.GetBool ("Die"); i++) status = World.Run ("wait 0.01");
		Assert.EndsWith ("sounds=die", status);
		Assert.NotNull (Camera.main.GetComponent<ShakeScript> ());
		Assert.Equal (4, PlayerPrefs.GetInt ("coins", 0));
		Assert.Contains ("paused=off", World.Run ("wait 0.2"));
		Assert.Equal (0f, World.Player.transform.localScale.x);
		// After 1 s in all the panel is fully shown. The coin button is off because 4 coins are
		// less than the price of 10, and the game is paused.
		status = World.Run ("wait 0.8");
		Assert.Contains ("result=1.00 continue=\"Continue (10)\" coinButton=off videoButton=on paused=on", status);
		Assert.Contains ("dead", status);
	}

	[Fact]
	public void ContinueWithCoinsPaysAndRevivesOnTheSameCircle ()
	{
		World.Load ("Game");
		World.Run ("wait 0.6");
		// With 25 coins the first continue costs 10, leaving 15.
		Reg._coins = 25;
		World.Die ();
		CircleScript circle = World.Player._circle;
		World.Run ("click ContinueCoin");
		Assert.Equal (15, Reg._coins);
		Assert.Equal ("15", World.UI._coinText.text);
		// The result panel fades out over a fraction of a second: just under 1 right after the
		// click, about a third 0.1 s later, and 0 by 0.6 s.
		Assert.InRange (World.UI._resultCanvas.alpha, 0.85f, 0.95f);
		World.Run ("wait 0.1");
		Assert.InRange (World.UI._resultCanvas.alpha, 0.3f, 0.45f);
		string status = World.Run ("wait 0.5");
		Assert.Contains ("result=0.00", status);
		Assert.Contains ("paused=off", status);
		Assert.Contains ("inside alive", status);
		Assert.Same (circle, World.Player._circle);
		Assert.True (circle._isCheckpoint);
		Assert.True (World.Player.GetComponent<Collider2D> ().enabled);
	}

	[Fact]
	public void ContinueWithAVideoRevivesOnceUntilMoreCircles ()
	{
		World.Load ("Game");
		World.Run ("wait 0.6");
		World.Die ();
		Assert.Contains ("inside alive", World.Run ("click ContinueVideo"));
		Assert.True (Reg._usedVideoResume);
		World.Run ("wait 0.5");
		World.Die ();
		// Once used, the video continue stays off for the next death.
		Assert.Contains ("videoButton=off", World.Run ("click ContinueVideo"));
	}

	[Fact]
	public void RestartBuildsTheRoundAgainAndReturnReloadsTheScene ()
	{
		World.Load ("Game");
		World.Run ("wait 0.6");
		World.Hop ();
		World.Die ();
		PlayerScript player = World.Player;
		string status = World.Run ("click Restart");
		// Restart sets the score back to 0 and keeps the best of 1 from the hop.
		Assert.Contains ("score=0 best=1", status);
		Assert.Contains ("paused=off", status);
		Assert.Contains ("title=1.00", World.Run ("wait 0.3"));
		Assert.Equal ("Best\n1", World.Player._circle._innerCircle._thisText.text);
		Assert.Equal (20, World.Circles.Count ());

		World.Run ("press Return");
		World.Run ("wait 0.1");
		// This uses == rather than Assert.Null, so the engine's own equality decides whether the
		// player from the reloaded scene counts as gone.
		Assert.True (player == null);
		Assert.NotNull (World.Player);
	}

	[Fact]
	public void PauseStopsPlayerAndTapsUntilClickedAgain ()
	{
		World.Load ("Game");
		World.Run ("wait 0.6");
		Assert.Contains ("paused=on", World.Run ("click Pause"));
		Assert.True (World.UI._pauseButtonAnim.GetBool ("isPaused"));
		float angle = World.Player._angle;
		// A tap during the pause leaves the player inside.
		Assert.Contains ("inside", World.Run ("press Space"));
		World.Run ("wait 0.5");
		Assert.Equal (angle, World.Player._angle);
		Assert.Contains ("paused=off", World.Run ("click Pause"));
		World.Run ("wait 0.5");
		Assert.NotEqual (angle, World.Player._angle);
	}

	[Fact]
	public void BestScoreAndCoinsAreKeptForTheNextRun ()
	{
		World.Load ("Game");
		World.Run ("wait 0.6");
		World.Hop ();
		Reg._coins = 3;
		World.Die ();
		World.Run ("press Escape");
		Assert.True (Host.quit);

		// Passing keepPrefs reuses the previous prefs file. The best of 1 and the 3 coins can only
		// show here if they were saved before.
		World.Load ("Game", true);
		World.Run ("wait 0.6");
		Assert.Equal ("Best\n1", World.Player._circle._innerCircle._thisText.text);
		Assert.Equal ("3", World.UI._coinText.text);
	}

	[Fact]
	public void EndOfInputQuitsAndWritesPlayerPrefs ()
	{
		World.Load ("Logo");
		// Main reads commands from standard input until it ends; this gives it one command.
		Console.SetIn (new StringReader ("wait 0.1\n"));
		// Deleting the file first means its existence afterwards shows that Main wrote it.
		File.Delete (PlayerPrefs.path);
		Program.Main (new string[0]);
		Assert.True (Host.quit);
		Assert.True (File.Exists (PlayerPrefs.path));
	}

	[Fact]
	public void CameraEasesToTheFollowedCircleAndArrowKeysMoveIt ()
	{
		World.Load ("Game");
		World.Run ("wait 0.6");
		Reg._hiscore = 100;
		Transform camera = Camera.main.transform;
		CircleScript next = Program.NextCircle ();
		World.Hop ();
		World.Run ("wait 0.5");
		// Half a second after the hop the camera has not reached the circle, so it eases rather
		// than jumps.
		Assert.NotEqual (next.transform.position.y, camera.position.y);
		World.Run ("wait 5");
		Assert.Equal (next.transform.position.x, camera.position.x);
		Assert.Equal (next.transform.position.y, camera.position.y);
		World.Run ("press LeftArrow 1");
		Assert.True (camera.position.x < next.transform.position.x - 1f);
	}

	[Fact]
	public void DebugLogKeepsFifteenLinesShowsOrHidesAndEscapeClears ()
	{
		Host.Reset ();
		for (int i = 0; i < 16; i++) DebugUI.Log ("line " + i);
		UnityEngine.UI.Text text = UnityEngine.Object.FindObjectOfType<UnityEngine.UI.Text> ();
		string[] lines = text.text.Split ('\n');
		Assert.Equal ("line 1", lines[0]);
		Assert.Equal ("line 15", lines[14]);
		Assert.Equal ("", lines[15]);
		DebugUI.ToggleDebug (false);
		Assert.Equal (0f, UnityEngine.Object.FindObjectOfType<DebugUI> ().GetComponent<CanvasGroup> ().alpha);
		DebugUI.ToggleDebug (true);
		Assert.Equal (1f, UnityEngine.Object.FindObjectOfType<DebugUI> ().GetComponent<CanvasGroup> ().alpha);
		// Escape held for one frame clears the log.
		Host.SetKey (KeyCode.Escape, true);
		Host.Frame ();
		Assert.Equal ("", text.text);
	}

	[Fact]
	public void HelpersReturnWhatTheirCommentsSay ()
	{
		Host.Reset ();
		// 145.2 s is 2 minutes 25.2 seconds. It shows as 2:26, so a part second rounds up, while
		// exactly 5 s gives 0:05.
		Assert.Equal ("2:26", Global.FloatToTime (145.2f));
		Assert.Equal ("0:05", Global.FloatToTime (5f));
		// For sides 5, 3 and 4 only the angle opposite 5 is right, so the first argument is the
		// side facing the returned angle. The result is checked to 3 decimals.
		Assert.Equal (90f, Mathcf.GetTriangleAngle (5f, 3f, 4f), 3);

		var prefab = new GameObject ("Thing");
		var pool = new ObjectPool (prefab, 2);
		pool.GetNextObject ().SetActive (true);
		pool.GetNextObject ().SetActive (true);
		// With both pooled objects active, the third request gives an object named "Thing 2", one
		// beyond the first two.
		Assert.Equal ("Thing 2", pool.GetNextObject ().name);

		var target = new GameObject ("Target");
		target.transform.localPosition = new Vector3 (1f, 2f, 3f);
		ShakeScript shake = Shake.NewShake (target, 1f, 5f);
		// A second shake on the same target returns the component already there.
		Assert.Same (shake, Shake.NewShake (target, 1f, 5f));
		Host.Frame ();
		Assert.NotEqual (new Vector3 (1f, 2f, 3f), target.transform.localPosition);
		for (int i = 0; i < 12; i++) Host.Frame ();
		Assert.Null (target.GetComponent<ShakeScript> ());
		// Thirteen frames later the shake has removed itself and the target's original local
		// position is back.
		Assert.Equal (new Vector3 (1f, 2f, 3f), target.transform.localPosition);
	}
}
