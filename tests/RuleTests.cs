/*
 * These tests check the single rules behind the jobs: when the splash can be skipped, how the
 * continue price grows, when checkpoints and the video continue come back, and which contacts
 * kill. Each test loads through World, sets the Reg fields it tests, and reads the status strings
 * or fields afterwards.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules and branches that the jobs rest on.
/// </summary>
public class RuleTests
{
	[Fact]
	public void SplashKeySkipsTheWaitOnlyOnceTheFadeInIsDone ()
	{
		World.Load ("Logo");
		// A key pressed while the splash is still fading in does nothing.
		World.Run ("press Space");
		World.Run ("wait 0.6");
		// After the fade, the key starts the switch: the same command still reports Logo, and the
		// Game scene follows within 1.1 s.
		Assert.Contains ("scene=Logo", World.Run ("press Space"));
		Assert.Contains ("scene=Game", World.Run ("wait 1.1"));
	}

	[Fact]
	public void ResumePriceDoublesWithEachPaidResume ()
	{
		World.Load ("Game");
		var prices = new List<int> ();
		// The price is 10 doubled once per paid resume: 0, 1 and 2 resumes cost 10, 20 and 40.
		for (Reg._resumeTimes = 0; Reg._resumeTimes < 3; Reg._resumeTimes++) prices.Add (World.UI.GetResumeCoinValue ());
		Assert.Equal (new[] { 10, 20, 40 }, prices);
	}

	[Fact]
	public void ContinueCoinIsOffWithTooFewCoinsAndItsClickDoesNothing ()
	{
		World.Load ("Game");
		World.Run ("wait 0.6");
		// Nine coins are one short of the first price of 10.
		Reg._coins = 9;
		World.Die ();
		string status = World.Run ("click ContinueCoin");
		Assert.Equal (9, Reg._coins);
		Assert.Contains ("result=1.00 continue=\"Continue (10)\" coinButton=off videoButton=on paused=on", status);
	}

	[Fact]
	public void CheckpointComesAfterTheCountOfNewCirclesOrOnTheFirstPassOfTheBestOnly ()
	{
		World.Load ("Game");
		World.Run ("wait 0.6");
		Reg._hiscore = 1;
		var checkpoints = new List<bool> ();
		for (int i = 0; i < 5; i++) {
			World.Hop ();
			checkpoints.Add (World.Player._circle._isCheckpoint);
		}
		// The second hop passes the best; the count of 3 new circles starts again from there.
		Assert.Equal (new[] { false, true, false, false, true }, checkpoints);
		// Every hop reaches a new circle, so each one adds a point.
		Assert.Equal (5, Reg._score);
	}

	[Fact]
	public void HoppingBackToAVisitedCircleScoresNothing ()
	{
		World.Load ("Game");
		World.Run ("wait 0.6");
		Reg._hiscore = 100;
		CircleScript first = World.Player._circle;
		World.Hop ();
		// Aiming from the second circle back at the first makes the tap land on a circle already
		// visited.
		World.Player._angle = Global.Angle (World.Player._circle.transform.position, first.transform.position);
		World.Run ("press Space");
		Assert.Same (first, World.Player._circle);
		Assert.Equal (1, Reg._score);
	}

	[Fact]
	public void VideoResumeComesBackAfterFiveNewCircles ()
	{
		World.Load ("Game");
		World.Run ("wait 0.6");
		World.Die ();
		World.Run ("click ContinueVideo");
		World.Run ("wait 0.6");
		// Four new circles are not enough, and the fifth clears the used flag.
		for (int i = 0; i < 4; i++) World.Hop ();
		Assert.True (Reg._usedVideoResume);
		World.Hop ();
		Assert.False (Reg._usedVideoResume);
		World.Die ();
		Assert.Contains ("videoButton=on", World.Run ("wait 0.1"));
	}

	[Fact]
	public void GrowingInnerCircleKillsButTheOwnCircleDoesNot ()
	{
		World.Load ("Game");
		World.Run ("wait 0.6");
		InnerCircleScript inner = World.Player._circle._innerCircle;
		inner._isSafe = false;
		// An unsafe inner circle growing at speed 5 leaves the player alive after 1 s and kills it
		// within the next 1.5 s.
		inner._expandSpeed = 5f;
		Assert.Contains ("inside alive", World.Run ("wait 1"));
		Assert.Contains ("inside dead", World.Run ("wait 1.5"));
	}

	[Fact]
	public void RunningOutsideIntoAnotherCircleKills ()
	{
		World.Load ("Game");
		World.Run ("wait 0.6");
		// The tap puts the player outside, and aiming at the next circle runs it into that circle
		// within 0.3 s.
		World.Run ("press Space");
		World.Player._angle = Global.Angle (World.Player._circle.transform.position, Program.NextCircle ().transform.position);
		Assert.Contains ("outside dead", World.Run ("wait 0.3"));
	}

	[Fact]
	public void ShuffleListKeepsOrSwapsTwoElements ()
	{
		var orders = new HashSet<string> ();
		// If each shuffle keeps or swaps with even odds, the chance that 40 tries show only one
		// order is 2 in 2 to the 40th power.
		for (int i = 0; i < 40; i++)
			orders.Add (string.Join (",", Global.ShuffleList (new List<int> { 1, 2 })));
		Assert.Equal (new[] { "1,2", "2,1" }, orders.OrderBy (o => o));
	}
}
