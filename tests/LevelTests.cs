/*
 * Plays levels through the real scene with simulated presses, drags and waits. It checks throwing,
 * the bomb counter, the clock, blasts and kills, the win and fail panels, saved unlocks, and the
 * retry, next, map and share buttons. Each test starts from Play.Launch or Play.Level, which set
 * the game scripts' static fields back to their defaults and point PlayerPrefs at a fresh file
 * unless one is passed. Drags are given in world units from the origin and turned into screen
 * points through the game's camera.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs 6 to 12, 15 and 17, and the rules the levels rest on.</summary>
public class LevelTests
{
	/// <summary>
	/// A drag of (Win1, Win1) from the origin lands level 1's bomb where its blast kills the
	/// level's only target. Every test that needs a level 1 win uses it.
	/// </summary>
	const float Win1 = 1.456f;

	/// <summary>Presses at the origin, drags by (dx, dy) and lets a frame run, still pressed.</summary>
	static void Aim (Game game, float dx, float dy)
	{
		// The press is left held so the arrow and power bar can be read before Driver.Release
		// throws the bomb.
		Driver.Press (game.Camera.WorldToScreenPoint (new Vector3 (0f, 0f, 0f)));
		Driver.Move (game.Camera.WorldToScreenPoint (new Vector3 (dx, dy, 0f)));
		Driver.Frame ();
	}

	/// <summary>Throws all five bombs off the left edge of the play area.</summary>
	static void SpendBombs (Game game)
	{
		// A bomb thrown left is removed within 0.5 s, and only one bomb may be live at a time. The
		// 1 s wait therefore lets each of the five drags throw.
		for (int i = 0; i < 5; i++) {
			game.Drag (0f, 0f, -3f, 0f);
			game.Wait (1f);
		}
	}

	static Game WinLevel1 (string prefs = null)
	{
		Game game = Play.Level (1, prefs);
		game.Drag (0f, 0f, Win1, Win1);
		// The 3 s wait covers the flight, the rest, the blast and the kill, so the win panel is up
		// on return.
		game.Wait (3f);
		return game;
	}

	[Fact]
	public void DragAimsAndReleaseThrowsOneBombAtATimeWhileTheClockRuns ()
	{
		Game game = Play.Level (1);
		// The drag has length 1.5 at 45 degrees. The arrow turns to 45 and the power bar shows 1.5
		// / 3 = 0.5 of its width.
		Aim (game, 1.06066f, 1.06066f);
		Assert.Equal (45f, game.Find ("arrow(Clone)").transform.eulerAngles.z, 2);
		Assert.Equal (0.5f, game.Find ("powerbar(Clone)").GetComponent<tk2dClippedSprite> ().ClipRect.width, 3);
		Driver.Release ();
		Driver.Frame ();
		// After release the arrow is gone, one bomb is live and the counter drops from 5 to 4.
		Assert.Null (game.Find ("arrow(Clone)"));
		Assert.Equal (1, Play.Count ("bomb(Clone)"));
		Assert.Equal ("4", Play.Text (game, "bombs"));
		// A second drag while that bomb is still live throws nothing, so the count and the counter
		// stay as they were.
		game.Drag (0f, 0f, 1f, 1f);
		Assert.Equal (1, Play.Count ("bomb(Clone)"));
		Assert.Equal ("4", Play.Text (game, "bombs"));

		// After 31 s level 1's 30 s clock has run out. A drag then throws no bomb and the counter
		// keeps 4.
		game.Wait (31f);
		game.Drag (0f, 0f, 1f, 1f);
		Assert.Equal (0, Play.Count ("bomb(Clone)"));
		Assert.Equal ("4", Play.Text (game, "bombs"));
	}

	[Fact]
	public void DragSplitsItsForceByQuadrantAndCapsItAtFullPower ()
	{
		// A 2:1 drag of length sqrt(5) has power sqrt(5)/3; the force is 900 times each share of it.
		float h = (float)Math.Sqrt (5) / 3f;
		// For (2, 1) the power is 0.745 and the shares are 2/3 and 1/3, giving a velocity of about
		// (8.94, 4.47). The drag (4, 2) has length 4.47, over 3, so its power is capped at 1 and
		// the velocity is (12, 6).
		foreach (var (dx, dy, power) in new[] { (2f, 1f, h), (-2f, 1f, h), (2f, -1f, h), (-2f, -1f, h), (4f, 2f, 1f) }) {
			Game game = Play.Level (1);
			Aim (game, dx, dy);
			Driver.Release ();
			Vector3 velocity = Play.Live<Boom> ().rigidbody.velocity;
			// 18 is 900 × 0.02 from Rigidbody.AddForce at mass 1. The shares are of |dx| + |dy|,
			// not of the drag's length.
			Assert.Equal (18f * power * dx / (Math.Abs (dx) + Math.Abs (dy)), velocity.x, 3);
			Assert.Equal (18f * power * dy / (Math.Abs (dx) + Math.Abs (dy)), velocity.y, 3);
		}
	}

	[Fact]
	public void BombAtRestExplodesKillsAndSoundsOnceAndOneLeavingIsRemoved ()
	{
		Game game = Play.Level (1);
		// A bomb thrown left leaves the play area and is removed within 0.5 s, with no blast and
		// no sound.
		game.Drag (0f, 0f, -3f, 0f);
		game.Wait (0.5f);
		Assert.Equal (0, Play.Count ("bomb(Clone)"));
		Assert.Empty (Driver.Sounds);

		game.Drag (0f, 0f, Win1, Win1);
		tk2dSpriteAnimator bomb = Play.Live<Boom> ().GetComponent<tk2dSpriteAnimator> ();
		// Runs at most 200 frames, until the bomb's animator first plays a clip. The test then
		// requires that clip to be the blast, played where the bomb rested at y -2.75.
		for (int frame = 0; frame < 200 && bomb.CurrentClip == null; frame++)
			Driver.Frame ();
		Assert.Equal ("boom", bomb.CurrentClip);
		Assert.Equal (-2.75f, bomb.transform.position.y, 2);
		game.Wait (1f);
		// spriteId 4 is a killed target; a live one shows 7.
		Assert.Equal (4, game.Find ("target(Clone)").GetComponent<tk2dSprite> ().spriteId);
		Assert.Equal (1, AimTargetOne.dienumber);
		// Exactly one sound, so the blast is heard once.
		Assert.Equal (new[] { "boom" }, Driver.Sounds);

		// In a fresh launch the music is toggled off before the level. The kill still counts and
		// is back at 1 after the reset, but no sound is recorded.
		game = Play.Launch ();
		game.Click ("music");
		game.Click ("start");
		game.Click ("level1");
		game.Drag (0f, 0f, Win1, Win1);
		game.Wait (3f);
		Assert.Equal (1, AimTargetOne.dienumber);
		Assert.Empty (Driver.Sounds);
	}

	[Fact]
	public void WinShowsNextSavesTheUnlockAndFreezesTheClock ()
	{
		string prefs = Play.NewPrefs ();
		Game game = WinLevel1 (prefs);
		Assert.True (Play.Shown (game, "nextpanel"));
		// PlayerPrefs.SetInt writes each key as key=value in the file, so the unlock of level 2 is
		// on disk at once.
		Assert.Contains ("game_2=1", File.ReadAllLines (prefs));
		string clock = Play.Text (game, "time");
		// Once the level is won, the clock text must not change and no fail panel may follow.
		game.Wait (1f);
		Assert.Equal (clock, Play.Text (game, "time"));
		game.Wait (2f);
		Assert.False (Play.Shown (game, "failpanel"));
	}

	[Fact]
	public void FailShowsTwoSecondsAfterTheLastBombOrTheClock ()
	{
		Game game = Play.Level (1);
		SpendBombs (game);
		// The last bomb was thrown 1 s before SpendBombs returned. At 1.8 s after it the fail
		// panel is not up; at 2.4 s it is.
		game.Wait (0.8f);
		Assert.False (Play.Shown (game, "failpanel"));
		game.Wait (0.6f);
		Assert.True (Play.Shown (game, "failpanel"));

		game = Play.Level (1);
		// The same two-second grace applies after the 30 s clock: 31.7 s is 1.7 s past it, and
		// 32.3 s is 2.3 s past.
		game.Wait (31.7f);
		Assert.False (Play.Shown (game, "failpanel"));
		game.Wait (0.6f);
		Assert.True (Play.Shown (game, "failpanel"));
	}

	[Fact]
	public void LateKillWithinTwoSecondsTurnsTheTimeoutIntoAWin ()
	{
		Game game = Play.Level (1);
		// The bomb is thrown 1.2 s before the clock ends, and its kill within the grace still
		// wins.
		game.Wait (28.8f);
		game.Drag (0f, 0f, Win1, Win1);
		game.Wait (5f);
		Assert.Equal (1, AimTargetOne.dienumber);
		Assert.True (Play.Shown (game, "nextpanel"));
		Assert.False (Play.Shown (game, "failpanel"));
	}

	[Fact]
	public void MultiTargetLevelIsWonOnlyAtItsKillCount ()
	{
		string prefs = Play.NewPrefs ();
		Game game = Play.Level (5, prefs);
		// Level 5 needs two kills. After the first the next panel stays hidden; the second throw
		// wins and saves level 6.
		game.Drag (0f, 0f, 0.3f, 2.3f);
		game.Wait (4f);
		Assert.Equal (1, AimTargetOne.dienumber);
		Assert.False (Play.Shown (game, "nextpanel"));
		game.Drag (0f, 0f, 0.4f, 2.7f);
		game.Wait (4f);
		Assert.True (Play.Shown (game, "nextpanel"));
		Assert.Contains ("game_6=1", File.ReadAllLines (prefs));
	}

	[Fact]
	public void BlastOutOfReachKillsNothingAndOneBlastKillsOneTarget ()
	{
		Game game = Play.Level (1);
		// A (1, 1) drag blasts out of the target's reach, so the target keeps sprite 7.
		game.Drag (0f, 0f, 1f, 1f);
		game.Wait (3f);
		Assert.Equal (0, AimTargetOne.dienumber);
		Assert.Equal (7, game.Find ("target(Clone)").GetComponent<tk2dSprite> ().spriteId);

		game = Play.Level (1);
		Transform target = Play.Live<AimTargetOne> ().transform;
		// A second copy of the target is placed beside the first. The winning throw kills one of
		// the two, so exactly one object still shows 7.
		UnityEngine.Object.Instantiate (target, new Vector3 (3.6f, -1.87f, 0f), Quaternion.identity);
		game.Drag (0f, 0f, Win1, Win1);
		game.Wait (3f);
		Assert.Equal (1, AimTargetOne.dienumber);
		Assert.Single (Driver.Objects, o => o.GetComponent<tk2dSprite> ()?.spriteId == 7);
	}

	[Fact]
	public void NextTearsTheLevelDownAndCreatesTheNextOne ()
	{
		Game game = WinLevel1 ();
		// Counts of 1 mean level 2's thrower, target and clock were made once and level 1's were
		// removed.
		game.Click ("next");
		Assert.Null (Play.Live<ThrowLevelOne> ());
		Assert.NotNull (Play.Live<ThrowLevel2> ());
		Assert.Equal (1, Play.Count ("thrower(Clone)"));
		Assert.Equal (1, Play.Count ("target(Clone)"));
		Assert.Equal (1, Play.Count ("time"));
		Assert.False (Play.Shown (game, "nextpanel"));
	}

	[Fact]
	public void RetryReplaysTheLevelAfreshBehindTheSlidingOverlay ()
	{
		Game game = Play.Level (1);
		SpendBombs (game);
		game.Wait (1.5f);
		// Retry is clicked 2.5 s after the last bomb, with the fail panel up.
		game.Click ("retry");
		game.Wait (0.2f);
		// 0.2 s after retry the black overlay is on screen and the level runs afresh: five bombs,
		// a clock just below 30 and one target.
		Assert.True (game.InView (game.Find ("black").transform.position));
		Assert.False (Play.Shown (game, "failpanel"));
		Assert.Equal ("5", Play.Text (game, "bombs"));
		Assert.InRange (Play.Clock (game), 29.6f, 29.9f);
		Assert.Equal (1, Play.Count ("target(Clone)"));
		game.Wait (3f);
		// Three seconds later the overlay has slid to y 7, and no fail panel has come back.
		Assert.Equal (7f, game.Find ("black").transform.position.y);
		Assert.False (Play.Shown (game, "failpanel"));
	}

	[Fact]
	public void MapButtonTearsTheLevelDownAndShowsTheNewMarker ()
	{
		Game game = WinLevel1 ();
		// Back on the map, level 1 is gone and the marker of the newly unlocked level 2 is shown.
		game.Click ("map");
		Assert.Null (Play.Live<ThrowLevelOne> ());
		Assert.Equal (0, Play.Count ("target(Clone)"));
		Assert.NotNull (game.Find ("marker2"));
		Assert.False (Play.Shown (game, "nextpanel"));
	}

	[Fact]
	public void LastLevelShowsTheShareButtonThatSharesTheLevelReached ()
	{
		Game game = Play.Level (20);
		// Level 20 has three targets, one per throw.
		foreach (var (dx, dy) in new[] { (0.4f, 2.6f), (0.5f, 2.9f), (0.7f, 2.8f) }) {
			game.Drag (0f, 0f, dx, dy);
			game.Wait (4f);
		}
		Assert.True (Play.Shown (game, "sharebutton"));
		Assert.False (Play.Shown (game, "nextpanel"));
		// Console output is captured to read the share text. It is restored in finally, so a
		// failing click cannot leave it captured.
		var output = new StringWriter ();
		Console.SetOut (output);
		try {
			game.Click ("sharebutton");
		} finally {
			Console.SetOut (new StreamWriter (Console.OpenStandardOutput ()) { AutoFlush = true });
		}
		Assert.Contains ("第20关", output.ToString ());
	}

	[Fact]
	public void Level10IsWonByTheBlockWhoseSideBoxesKillBothTargets ()
	{
		string prefs = Play.NewPrefs ();
		Game game = Play.Level (10, prefs);
		// One plain (1, 1) throw is enough, since the blast sets off the block whose side boxes
		// kill both targets.
		game.Drag (0f, 0f, 1f, 1f);
		game.Wait (3f);
		Assert.Equal (new[] { 4, 4 }, new[] { "target(Clone)", "target2(Clone)" }.Select (n => game.Find (n).GetComponent<tk2dSprite> ().spriteId));
		Assert.True (Play.Shown (game, "nextpanel"));
		Assert.Contains ("game_11=1", File.ReadAllLines (prefs));
		game.Click ("map");
		// None of the block's three objects outlives the level.
		Assert.Equal (new[] { 0, 0, 0 }, new[] { "block5", "sideboxright", "sideboxleft" }.Select (Play.Count));
	}

	[Fact]
	public void EveryLevelLoadsItsControllerClockAndTargets ()
	{
		// For each level, the targets to kill and the clock's seconds, indexed by level number
		// minus one.
		int[] kills = { 1, 1, 1, 1, 2, 1, 2, 1, 3, 2, 1, 2, 2, 4, 5, 3, 2, 2, 2, 3 };
		int[] seconds = { 30, 30, 30, 30, 30, 30, 30, 45, 30, 30, 30, 45, 45, 30, 45, 45, 45, 45, 45, 60 };
		for (int n = 1; n <= 20; n++) {
			Game game = Play.Level (n);
			game.Wait (1f);
			// Live<T> is generic, so the controller type from Game.Levels is bound by reflection.
			Assert.NotNull (typeof(Play).GetMethod ("Live").MakeGenericMethod (Game.Levels [n - 1].controller).Invoke (null, null));
			// After the 1 s wait the clock shows about its full time less one second.
			Assert.InRange (Play.Clock (game), seconds [n - 1] - 1.2f, seconds [n - 1] - 0.9f);
			Assert.Equal (kills [n - 1], Play.Count ("target(Clone)") + Play.Count ("target2(Clone)"));
		}
	}
}
