/*
 * Drives the in-level HUD, pause, success and failure dialogs through Play: each test starts a
 * scene, feeds commands, and matches what Screen, Printed or Output return. Static game state such
 * as gameGUI.currentscore, gameGUI.currentTankscore, PlayerProperties.playerHealth and
 * Test.player_health is written directly between commands to reach a dialog without playing it
 * out. Press pairs a click with the 0.1 s of frames after it, so a scene load shows in what it
 * returns. Several tests wait just short of a timed change and then just past it, so both sides
 * are checked.
 */
using UnityEngine;
using Xunit;

public class LevelTests
{
	static gameGUI Gui
	{
		// Each read looks the Player up again, so after a scene load it follows the new Player.
		get { return GameObject.Find("Player").GetComponent<gameGUI>(); }
	}

	// Clicks a GUI point and returns what the next frames print.
	static string Press(Play play, string point)
	{
		// Output of the click command itself is not kept; only what the following wait prints is
		// returned.
		play.Do("click " + point);
		return play.Printed("wait 0.1");
	}

	// Level 1 with the player 10 from the Test soldier, in its range and out of the tank's.
	static Play NearSoldier()
	{
		Play play = new Play("1").Do("wait 1.1");
		GameObject.Find("Player").transform.position = new Vector3(-50, 1f, -69.3f);
		return play.Do("wait 0.1");
	}

	// L1
	[Fact]
	public void HudShowsJumpPauseHealthBarAndKills()
	{
		Play play = new Play("1").Do("wait 0.1", "touch 740 200", "wait 0.02");
		// One touch on the jump point lifts the player's pivot from 1 to 1.05 within a frame.
		Assert.Equal(1.05, GameObject.Find("Player").transform.position.y, 3);
		string screen = play.Screen();
		Assert.Contains("height:72.00) jump_pressed", screen);
		Assert.Contains("width:30.00, height:30.00) pause", screen);
		// The health bar's width follows health: 129.27 at 1000, and 64.63 at 500 below, about
		// half.
		Assert.Contains("width:129.27, height:-12.00) clockFG", screen);
		Assert.Contains("\"    0/5\"", screen);
		PlayerProperties.playerHealth = 500;
		gameGUI.currentscore = 2;
		screen = play.Do("wait 0.02").Screen();
		Assert.Contains("height:72.00) jump\n", screen);
		Assert.Contains("width:64.63, height:-12.00) clockFG", screen);
		Assert.Contains("\"    2/5\"", screen);
		play.Do("wait 0.3");
		// After 0.3 s the jump has settled back to the ground height of 1.
		Assert.Equal(1.0, GameObject.Find("Player").transform.position.y, 2);
		play.Do("touch 740 200", "touch 100 100", "wait 0.02"); // another finger on the screen too
		Assert.Equal(1.05, GameObject.Find("Player").transform.position.y, 2);
	}

	// L2
	[Fact]
	public void PauseButtonStopsTheEnemiesAndResumeAddsThePausedTime()
	{
		Play play = NearSoldier().Do("click 15 15", "wait 0.02");
		// Health is read after the pause, so any drain from the 1.1 s before it is excluded.
		float health = Test.player_health;
		Assert.Contains("paused_logo", play.Do("wait 2").Screen());
		Assert.Equal(health, Test.player_health);
		play.Do("click 397 272", "wait 0.02");
		// Expects 162; the second test's failure message reads the excess over 160 as seconds
		// added by the pause.
		Assert.Equal(162, Gui.timeDuration);
		Assert.Contains(") pause", play.Screen());
		play.Do("click 15 15", "wait 0.02");
		// Each dialog button is reached from a fresh pause; 396 339 reloads the same level and 396
		// 207 goes to the menu.
		Assert.Contains("Loaded scene 1 \"level1\"", Press(play, "396 339"));
		play.Do("click 15 15", "wait 0.02");
		Assert.Contains("Loaded scene 0 \"menu\"", Press(play, "396 207"));
	}

	// L2: the application pausing and Escape pause as the button does
	[Fact]
	public void ApplicationPauseAndEscapeStopTheEnemiesAndAddOnlyThePausedTime()
	{
		// Each way of pausing gets its own fresh scene, so one cannot leave state for the other.
		foreach (string how in new[] { "pause", "key Escape" })
		{
			Play play = NearSoldier().Do(how, "wait 0.02");
			float health = Test.player_health;
			Assert.Contains("paused_logo", play.Do("wait 2").Screen());
			Assert.True(health == Test.player_health, how + " leaves the soldier firing");
			play.Do("click 397 272", "wait 0.02");
			Assert.True(162 == Gui.timeDuration, how + " adds " + (Gui.timeDuration - 160) + " s");
		}
	}

	// L3
	[Fact]
	public void KillsAndTankAtTargetShowSuccessFourSecondsLater()
	{
		Play play = new Play("1").Do("wait 0.1");
		gameGUI.currentscore = 5;
		// Five kills alone show nothing even after 4.1 s; the tank score is needed too.
		Assert.DoesNotContain("level_complete_logo", play.Do("wait 4.1").Screen());
		gameGUI.currentTankscore = 1;
		// Counted from setting the tank score: nothing at 3.9 s, the dialog by 4.1 s below.
		Assert.DoesNotContain("level_complete_logo", play.Do("wait 3.9").Screen());
		string screen = play.Do("wait 0.2").Screen();
		Assert.Contains("level_complete_logo", screen);
		Assert.Contains(") menu", screen);
		Assert.Contains(") restart", screen);
		Assert.Contains("sound level_music", play.Output);
		Assert.Contains("Loaded scene 2 \"level2\"", Press(play, "397 272"));
	}

	// L3, M3: finishing level N opens level N+1 in the picker
	[Fact]
	public void FinishingALevelOpensTheNextOneInThePicker()
	{
		Play play = new Play("3").Do("wait 0.1");
		gameGUI.currentscore = 5;
		gameGUI.currentTankscore = 1;
		Assert.Contains("level_complete_logo", play.Do("wait 4.2").Screen());
		// The unlock is written to PlayerPrefs as soon as the success dialog shows.
		Assert.Equal(1, PlayerPrefs.GetInt("LockedLevel4"));
		Assert.Contains("Loaded scene 0 \"menu\"", Press(play, "396 207"));
		// The menu's 11.2 s loading screen has to pass before the picker opens at 100 180.
		play.Do("wait 11.2", "click 100 180", "wait 0.1");
		Assert.DoesNotContain("Loaded", Press(play, "390 350"));
		Assert.Contains("Loaded scene 4 \"level4\"", Press(play, "210 350"));
	}

	// L4
	[Fact]
	public void HealthUnderOneShowsTheCrashedDialog()
	{
		Play play = new Play("4").Do("wait 0.1");
		PlayerProperties.playerHealth = 1;
		// Health at exactly 1 does not show the dialog; the end is then forced by the message.
		Assert.DoesNotContain("failed_logo", play.Do("wait 0.1").Screen());
		string screen = play.Do("send Player GameEndWrongly", "wait 0.1").Screen();
		Assert.Contains("failed_logo", screen);
		Assert.Contains(") menu", screen);
		Assert.Contains("sound level_music", play.Output);
		// Escape leaves the failure dialog up rather than opening a pause.
		Assert.Contains("failed_logo", play.Do("key Escape", "wait 0.1").Screen());
		Assert.Contains("Loaded scene 4 \"level4\"", Press(play, "396 272"));
	}

	// L4: a tank drains the one health value 2 a shot until the player dies
	[Fact]
	public void TankInRangeDrainsHealthToTheCrashedDialog()
	{
		Play play = new Play("4").Do("wait 0.02");
		GameObject.Find("Player").transform.position = new Vector3(0, 1f, -40);
		play.Do("wait 1");
		// 1 s at 40 from the tank gives five shots of 2: 1000 − 5 × 2 = 990.
		Assert.Equal(990f, Test.player_health);
		Assert.DoesNotContain("failed_logo", play.Screen());
		// Two more shots of 2 take 4 to 0, under one, which brings the failure dialog within the
		// next second.
		Test.player_health = 4;
		Assert.Contains("failed_logo", play.Do("wait 1").Screen());
		Assert.Contains("Loaded scene 0 \"menu\"", Press(play, "396 207"));
	}

	// L5
	[Fact]
	public void CountdownRunningOutShowsTheTimeOverDialog()
	{
		// A countdown of 5 still shows no dialog at 2 s and shows it by 5.1 s.
		Play play = new Play("1").Do("set Player gameGUI timeDuration 5", "wait 2");
		Assert.DoesNotContain("failed-frame", play.Screen());
		string screen = play.Do("wait 3.1").Screen();
		Assert.Contains("failed-frame", screen);
		Assert.Contains("main-menu-btn-off", screen);
		Assert.Contains("Loaded scene 1 \"level1\"", Press(play, "280 312"));
		// The reloaded level starts its own countdown, so it is shortened again before waiting it
		// out.
		play.Do("set Player gameGUI timeDuration 5", "wait 5");
		Assert.Contains("Loaded scene 0 \"menu\"", Press(play, "530 312"));
	}

	// L6
	[Fact]
	public void PrisonLevelsShowThePopupAndSucceedOnlyOnceThePrisonerIsReleased()
	{
		foreach (int level in new[] { 5, 6 })
		{
			Play play = new Play(level.ToString()).Do("wait 0.1");
			string screen = play.Screen();
			// The popup covers the full 480 height and the pause button is not drawn while it
			// shows.
			Assert.Contains("height:480.00) level" + level + "_popup", screen);
			Assert.DoesNotContain(") pause", screen);
			gameGUI.currentscore = 5;
			gameGUI.currentTankscore = 1;
			play.Do("click 400 240", "wait 4.2");
			// Kills and tank together open the gate on these levels instead of showing success.
			Assert.True(gameGUI.open_gate);
			Assert.DoesNotContain("level_complete_logo", play.Screen());
			// Walking forward 1 s and waiting 8 s releases the prisoner, which shows the level's
			// end image; success follows 4.1 s later.
			play.Do("axis Vertical 1", "wait 1", "axis Vertical 0", "wait 8");
			Assert.Contains("level" + level + "_end", play.Screen());
			screen = play.Do("wait 4.1").Screen();
			Assert.Contains("level_complete_logo", screen);
			// Only level 5's success dialog offers next.
			Assert.Equal(level == 5, screen.Contains(") next"));
		}
	}
}
