/*
 * Drives the Host with chains of commands joined by '|', most built on the _menu and _race
 * prefixes, and checks exact slices of the printed screen, where two spaces of indent mark a child
 * and each object ends its line. play keeps only the last reply, so a test that needs an earlier
 * screen splits its chain. output instead captures what the scripts log, for counting ad requests.
 * A second Host.start inside a test acts as a restart of the program. Some tests reach into
 * LevelManager or PlayerPrefs directly to set a score or read a saved value.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// Plays the game through the example's scenes and commands, and reads the screen it prints. The
/// tests share the engine's static state, so they stand in one class and run one at a time, each
/// from a fresh start with a PlayerPrefs file of its own.
/// </summary>
public class GameTests : IDisposable {
	/// <summary>
	/// GetTempFileName creates the file; the constructor deletes it so each test starts with no
	/// save, as PlayerPrefs reads the file only when it exists.
	/// </summary>
	readonly string _prefs = Path.GetTempFileName();
	/// <summary>
	/// 2.1 seconds is 63 frames, just past the splash's 2, then Play opens the main menu.
	/// </summary>
	const string _menu = "wait 2.1|press Play";
	/// <summary>
	/// Ends in Championship mode on world 1 level 1, build index 5.
	/// </summary>
	const string _race = _menu + "|press Championship|press World__01|press Level__01";

	public GameTests()
	{
		File.Delete(_prefs);
		// Set before Host.start, which drops PlayerPrefs' cached values so that the next read uses
		// this file.
		PlayerPrefs.path = _prefs;
		Host.start();
	}

	public void Dispose() { File.Delete(_prefs); }

	/// <summary>Runs the commands, split at '|', and returns the last screen.</summary>
	static string play(string commands)
	{
		string screen = null;
		// Error replies replace the screen too, so a refused command in mid-chain is seen only if
		// it comes last.
		foreach (string command in commands.Split('|')) screen = Host.command(command);
		return screen;
	}

	/// <summary>What the game wrote to the console while the commands ran.</summary>
	static string output(string commands)
	{
		TextWriter console = Console.Out;
		StringWriter written = new StringWriter();
		Console.SetOut(written);
		// The console is put back even if a command throws, so later tests still write to it.
		try { play(commands); }
		finally { Console.SetOut(console); }
		return written.ToString();
	}

	[Fact]
	public void SplashLoadsTheLoadingSceneWhenItsTimeRunsOut()
	{
		// 1.9 s is 57 frames, short of the splash's 2 s; 0.2 s more makes 63 frames and the next
		// scene loads.
		Assert.StartsWith("[Splash]", play("wait 1.9"));
		Assert.StartsWith("[0.LoadingAssests]", play("wait 0.2"));
	}

	[Fact]
	public void FirstRunDefaultsAndSavedProgressComeBackAfterRestart()
	{
		// On a fresh save only the first world is open.
		Assert.Contains("World__01\nWorld__02 (collider off)", play(_menu + "|press Championship"));
		string settings = play("press World__01|press Level__01|wait 1|enter CheckPoint03|press MainMenu|press Settings");
		Assert.StartsWith("[4.Settings] timeScale 1, listener volume 1", settings);
		Assert.Contains("Volume\n  SpriteOn depth 2\n  SpriteOff depth 1\nVibration\n  SpriteOn depth 2\n  SpriteOff depth 1", settings);
		play("press Volume|press Vibration");
		// Objects are destroyed and PlayerPrefs is reread from the file, so what follows shows
		// only what was saved.
		Host.start();
		Assert.Contains("Level__01\n  complete\nLevel__02\n", play(_menu + "|press Championship|press World__01"));
		// Two back keys: level select to world select, then to the main menu.
		settings = play("key escape|key escape|press Settings");
		Assert.StartsWith("[4.Settings] timeScale 1, listener volume 0", settings);
		Assert.Contains("Volume\n  SpriteOn depth 1\n  SpriteOff depth 2\nVibration\n  SpriteOn depth 1\n  SpriteOff depth 2", settings);
	}

	[Fact]
	public void AllLevelsUnlocksEveryWorldAndDeleteSaveDataWipesTheSave()
	{
		play(_race + "|wait 1|enter CheckPoint03");
		// Each start sets both flags anew, so the later start runs with allLevels off.
		Host.start(allLevels: true);
		Assert.DoesNotContain("collider off", play(_menu + "|press Championship"));
		Host.start(deleteSaveData: true);
		Assert.Contains("Level__01\nLevel__02", play(_menu + "|press Championship|press World__01"));
	}

	[Fact]
	public void MainMenuButtonsSetTheModeAndOpenTheirScenes()
	{
		Assert.StartsWith("[1.MainMenu]", play(_menu));
		Assert.Contains("GameMode \"Arcade Mode\"", play("press QuickGame"));
		Assert.StartsWith("[1.MainMenu]", play("press Back"));
		Assert.Contains("GameMode \"Championship Mode\"", play("press Championship"));
		Assert.StartsWith("[4.Settings]", play("press Back|press Settings"));
	}

	[Fact]
	public void LockedWorldsKeepTheirPadlockAndCannotBePressed()
	{
		Assert.Contains("World__01\nWorld__02 (collider off)\n  candado\n", play(_menu + "|press Championship"));
		Assert.Equal("World__02 can't be pressed", play("press World__02"));
		Assert.StartsWith("[3.SelectLevel]", play("press World__01"));
	}

	[Fact]
	public void LevelSelectShowsCompletionForTheModeAndOpensTheLevelsScene()
	{
		play(_menu + "|press QuickGame|press World__01|press Level__02|wait 1|enter CheckPoint03|press MainMenu");
		string levels = play("press QuickGame|press World__01");
		Assert.Contains("Level__01\nLevel__02\n  complete\nLevel__03\nLevel__04\nWorldLogo01\nBack", levels);
		// Completion is kept per mode: in Championship the same level shows no complete child.
		Assert.Contains("Level__02\nLevel__03", play("key escape|key escape|press Championship|press World__01"));
		play("press Level__03");
		// Level__03 of world 1 is build index 5 + 2 = 7.
		Assert.Equal(7, Application.loadedLevel);
	}

	[Fact]
	public void SettingsToggleSoundVibrationAndControl()
	{
		string settings = play(_menu + "|press Settings|press Volume|press Vibration|press Accelerometer");
		Assert.StartsWith("[4.Settings] timeScale 1, listener volume 0", settings);
		Assert.Contains("Volume\n  SpriteOn depth 1\n  SpriteOff depth 2\nVibration\n  SpriteOn depth 1\n  SpriteOff depth 2\nGamePad colour RGB(0, 0, 0)\nAccelerometer colour RGB(1, 1, 1)", settings);
		settings = play("press Volume|press GamePad");
		Assert.StartsWith("[4.Settings] timeScale 1, listener volume 1", settings);
		Assert.Contains("Volume\n  SpriteOn depth 2\n  SpriteOff depth 1\n", settings);
		Assert.Contains("GamePad colour RGB(1, 1, 1)\nAccelerometer colour RGB(0, 0, 0)", settings);
	}

	[Fact]
	public void HudCountsTimeAndScoreWithTheOtherPanelsHidden()
	{
		// 72 seconds is 2160 frames, shown as one minute twelve.
		Assert.Contains("PanelHUD\n  Time \"Time: 01: 12\"\n  Score \"SCORE: 0\"\n  Pause\nPanelButton\nAndroidBackButton\n", play(_race + "|wait 72"));
	}

	[Fact]
	public void PauseResumeAndTheBackKey()
	{
		string paused = play(_race + "|press Pause");
		Assert.StartsWith("[Race world 1 level 1] timeScale 0", paused);
		Assert.Contains("PanelPause\n  Resume\n  Retry\n  MainMenu\n", paused);
		Assert.DoesNotContain("PanelHUD", paused);
		string resumed = play("press Resume");
		Assert.StartsWith("[Race world 1 level 1] timeScale 1", resumed);
		Assert.DoesNotContain("PanelPause", resumed);
		Assert.Contains("PanelPause", play("key escape"));
		Assert.StartsWith("[3.SelectLevel] timeScale 1", play("key escape"));
		Assert.StartsWith("[1.MainMenu]", play("key escape|key escape"));
		Assert.False(Application.hasQuit);
		// The main menu's back key has no scene, so escape there quits.
		play("key escape");
		Assert.True(Application.hasQuit);
	}

	[Fact]
	public void LastCheckpointSavesTheResultForTheModeAndShowsVictory()
	{
		string won = play(_race + "|wait 3|enter CheckPoint02|enter CheckPoint03");
		Assert.StartsWith("[Race world 1 level 1] timeScale 0", won);
		Assert.Contains("PanelVictory\n  NextLevel\n  Retry\n  MainMenu\n  Interstitial\n", won);
		Assert.DoesNotContain("PanelHUD", won);
		// Only the Championship key gets the time; the Quick one reads 0 because it was never set.
		Assert.Equal(3, PlayerPrefs.GetInt("raceChampionshipTime_1"));
		Assert.Equal(0, PlayerPrefs.GetInt("raceTime_1"));
	}

	[Fact]
	public void ContinueAfterAFallRespawnsAtTheLastCheckpointWithItsTimeAndScore()
	{
		Assert.Contains("Bike at (100, 0, 0)", play(_race));
		// No driving is simulated, so the score is set by hand around the checkpoint.
		LevelManager.getPtr().setCurrentScore(40);
		play("wait 2|enter CheckPoint02|wait 3");
		LevelManager.getPtr().setCurrentScore(90);
		string fallen = play("crash");
		Assert.StartsWith("[Race world 1 level 1] timeScale 0", fallen);
		Assert.Contains("PanelFall\n  Continue\n", fallen);
		Assert.DoesNotContain("PanelHUD", fallen);
		string again = play("press Continue");
		Assert.StartsWith("[Race world 1 level 1] timeScale 1", again);
		// The checkpoints now hang under LevelManager in the order made, and the bike stands at
		// CheckPoint02.
		Assert.Contains("\nLevelManager\n  CheckPoint03 at (300, 0, 0)\n  CheckPoint02 at (200, 0, 0)\n  CheckPoint01 at (100, 0, 0)\nBike at (200, 0, 0)\n", again);
		// Time and score go back to those held at CheckPoint02, 2 s and 40, not the 90 at the
		// crash.
		Assert.Contains("Time \"Time: 00: 02\"\n  Score \"SCORE: 40\"", again);
		Assert.DoesNotContain("CheckPoints", again);
	}

	[Fact]
	public void RetryMainMenuAndNextLevel()
	{
		string retried = play(_race + "|wait 5|enter CheckPoint03|press Retry");
		Assert.StartsWith("[Race world 1 level 1] timeScale 1", retried);
		Assert.Contains("Time: 00: 00", retried);
		Assert.StartsWith("[Race world 1 level 2] timeScale 1", play("wait 1|enter CheckPoint03|press NextLevel"));
		Assert.StartsWith("[1.MainMenu] timeScale 1", play("wait 1|enter CheckPoint03|press MainMenu"));
		Assert.StartsWith("[1.MainMenu]", play("press Championship|press World__01|press Level__04|wait 1|enter CheckPoint03|press NextLevel"));
	}

	[Fact]
	public void EveryLoadAsksForAnInterstitialAndSetsTheMusic()
	{
		string written = output(_race);
		// Five loads happen in _race: loading, main menu, world select, level select and the race,
		// each asking once.
		Assert.Equal(5, Regex.Matches(written, "precarga int\nAdManager: an interstitial was asked for").Count);
		Assert.Contains("GameManager, music playing at volume 0.3", Host.screen());
		Assert.Contains("GameManager, music playing at volume 1", play("press Pause|press MainMenu"));
	}

	[Fact]
	public void InterstitialObjectAsksWhenEnabledAndAtStartWhenSet()
	{
		play("wait 2.1");
		// Play loads the main menu, whose load asks once and whose Interstitial object, made with
		// start set, asks again.
		Assert.Equal(2, Regex.Matches(output("press Play"), "AdManager: an interstitial was asked for").Count);
		play("press Championship|press World__01|press Level__01");
		// No scene loads here: the one request comes from the victory panel's Interstitial as that
		// panel is shown.
		Assert.Single(Regex.Matches(output("wait 1|enter CheckPoint03"), "AdManager: an interstitial was asked for"));
	}

	[Fact]
	public void SkinTakesTheSelectedWorldsTextureAndPosition()
	{
		Host.start(allLevels: true);
		// allLevels opens world 3 so it can be pressed; the Skin then takes entry 2 of its arrays.
		Assert.Contains("Background, texture world3 at (0, 30, 0)", play(_menu + "|press QuickGame|press World__03|press Level__01"));
	}

	[Fact]
	public void KeptObjectAndItsChildSurviveSceneLoads()
	{
		Assert.Contains("\nKept\n  KeptChild\n", play(_race));
	}

	[Fact]
	public void WorldsOpenOneAtATimeInChampionshipUpToTheLast()
	{
		play(_menu + "|press QuickGame|press World__01|press Level__01");
		// Quick game: three NextLevels reach level 4, and the fourth returns to the main menu.
		for (int level = 1; level < 4; level++) play("wait 1|enter CheckPoint03|press NextLevel");
		Assert.StartsWith("[1.MainMenu]", play("wait 1|enter CheckPoint03|press NextLevel"));
		play("press Championship|press World__01|press Level__01");
		// In Championship, finishing world 1 level 4 goes on to world 2 level 1.
		for (int level = 1; level <= 4; level++) play("wait 1|enter CheckPoint03|press NextLevel");
		Assert.StartsWith("[Race world 2 level 1]", Host.screen());
		play("press Pause|press MainMenu|press Championship|press World__01|press Level__02|wait 1|enter CheckPoint03|press MainMenu");
		Assert.Contains("World__02\nWorld__03 (collider off)", play("press Championship"));
		play("press World__02|press Level__01");
		// Fifteen races, counted 5 to 19 since world w level l is race 4(w-1)+l, go from world 2
		// level 1 to world 5 level 4.
		for (int race = 5; race < 20; race++) play("wait 1|enter CheckPoint03|press NextLevel");
		Assert.StartsWith("[Race world 5 level 4]", Host.screen());
		// NextLevel on the last race returns to the main menu, and every world is then open.
		Assert.StartsWith("[1.MainMenu]", play("wait 1|enter CheckPoint03|press NextLevel"));
		Assert.DoesNotContain("collider off", play("press Championship"));
	}
}
