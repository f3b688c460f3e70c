/*
 * Launches the game and clicks through the start screen, help, map, level buttons, music toggle
 * and Escape, checking which named objects exist after each step.
 */
using UnityEngine;
using Xunit;

/// <summary>Jobs 1 to 5, 14 and 16: the menus, the map and starting a level.</summary>
public class MenuTests
{
	[Fact]
	public void LaunchShowsStartScreenStartsAnalyticsAndFitsTheCamera ()
	{
		Game game = Play.Launch ();
		Assert.NotNull (game.Find ("start"));
		Assert.Null (game.Find ("level1"));
		Assert.Null (game.Find ("back"));
		Assert.True (UmengController.Instance.Started);
		// A 1136 × 640 screen is wider than tall and fits the height. A 480 × 800 screen fits the
		// width.
		Assert.Equal (tk2dCameraResolutionOverride.AutoScaleMode.FitHeight, Play.Live<tk2dCamera> ().resolutionOverride [0].autoScaleMode);

		Play.Launch (null, 480f, 800f);
		Assert.Equal (tk2dCameraResolutionOverride.AutoScaleMode.FitWidth, Play.Live<tk2dCamera> ().resolutionOverride [0].autoScaleMode);
	}

	[Fact]
	public void StartButtonOpensTheMapWhereTheGuidePlays ()
	{
		Game game = Play.Launch ();
		game.Click ("start");
		Assert.Null (game.Find ("start"));
		Assert.NotNull (game.Find ("level20"));
		Assert.Equal ("Guider", game.Find ("guide").GetComponent<tk2dSpriteAnimator> ().CurrentClip);
	}

	[Fact]
	public void HelpOpensAndItsButtonsReturnToStartOrMap ()
	{
		Game game = Play.Launch ();
		game.Click ("help");
		Assert.Null (game.Find ("start"));
		game.Click ("back");
		Assert.NotNull (game.Find ("start"));
		game.Click ("help");
		game.Click ("tomap");
		Assert.NotNull (game.Find ("level1"));
		Assert.Null (game.Find ("back"));
	}

	[Fact]
	public void MapShowsMarkersOfSavedUnlocksAfterARestart ()
	{
		string prefs = Play.NewPrefs ();
		Game game = Play.Launch (prefs);
		game.Click ("start");
		Assert.Null (game.Find ("marker3"));
		// The unlock is saved straight to the prefs file. A relaunch with the same file must show
		// marker 3 but not marker 2, which was never saved.
		PlayerPrefs.SetInt ("game_3", 1);

		game = Play.Launch (prefs);
		game.Click ("start");
		Assert.NotNull (game.Find ("marker3"));
		Assert.Null (game.Find ("marker2"));
	}

	[Fact]
	public void LevelButtonHidesMenusAndCreatesTheLevel ()
	{
		Game game = Play.Level (1);
		game.Wait (1f);
		Assert.NotNull (Play.Live<ThrowLevelOne> ());
		Assert.Null (game.Find ("level1"));
		Assert.Equal (1, Play.Count ("thrower(Clone)"));
		Assert.Equal (1, Play.Count ("target(Clone)"));
		Assert.Equal ("5", Play.Text (game, "bombs"));
		// One second after the start, the 30 s clock reads about 29.
		Assert.InRange (Play.Clock (game), 28.8f, 29.1f);

		game = Play.Level (12);
		// Level 12 runs on the ThrowLevel4 controller, on an object named after Prefab04.
		Assert.Equal ("Prefab04(Clone)", Play.Live<ThrowLevel4> ().name);
	}

	[Fact]
	public void MusicButtonMutesAndUnmutes ()
	{
		Game game = Play.Launch ();
		tk2dSprite icon = game.Find ("music").GetComponent<tk2dSprite> ();
		// Sprite 3 is the sound-on icon and 4 the muted one, and muting sets the music volume to
		// 0.
		Assert.Equal (3, icon.spriteId);
		game.Click ("music");
		Assert.Equal (4, icon.spriteId);
		Assert.Equal (0f, Play.Live<audiocontrol> ().music.volume);
		game.Click ("music");
		Assert.Equal (3, icon.spriteId);
	}

	[Fact]
	public void EscapeQuits ()
	{
		Game game = Play.Launch ();
		// The key press must end with Driver.Quit set, as Application.Quit does.
		game.Do ("key escape");
		Assert.True (Driver.Quit);
	}
}
