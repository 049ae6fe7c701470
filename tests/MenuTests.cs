/*
 * Drives the menu scene through Play: each test waits out the 11.2 s loading screen, clicks GUI
 * points, and matches the drawn rectangles and printed lines. Full is the rectangle of a
 * full-screen texture, so its prefix picks out backgrounds. A test can hand Play a prefs file to
 * start with stored level unlocks.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// Prefix of any texture drawn over the whole 800 × 480 screen.
	/// </summary>
	const string Full = "(x:0.00, y:0.00, width:800.00, height:480.00) ";

	// Scene 0 with its loading screen waited out.
	static Play Menu(string prefsFile = null)
	{
		// 11.2 s is just past the loading screen, which still shows at 11 s.
		return new Play("0", prefsFile).Do("wait 11.2");
	}

	// M1
	[Fact]
	public void LoadingScreenFillsItsBarWithTimeThenShowsTheMenu()
	{
		Play play = new Play("0").Do("wait 5");
		string screen = play.Screen();
		Assert.Contains(Full + "Loading", screen);
		// Five seconds into loading, the bar's full part is 126 wide.
		Assert.Contains("(x:240.00, y:408.00, width:126.00, height:14.40) progress_bar_full", screen);
		Assert.Contains(Full + "Loading", play.Do("wait 6").Screen());
		Assert.Contains(Full + "menu_bg", play.Do("wait 0.2").Screen());
	}

	// M2
	[Fact]
	public void MainMenuDrawsItsButtonsAndShareDoesNothing()
	{
		Play play = Menu();
		string screen = play.Screen();
		foreach (string item in new[] { Full + "menu_bg", ") name", "(x:0.00, y:150.00, width:310.00, height:60.00) menu_Play_N", ") Share_off", ") more-games_off", ") menu_Help_N", ") music_on" })
			Assert.Contains(item, screen);
		// Both the click and the frames after it print nothing, and the screen stays the same.
		Assert.Equal("", play.Printed("click 100 250") + play.Printed("wait 0.04"));
		Assert.Equal(screen, play.Screen());
	}

	// M3
	[Fact]
	public void LevelPickerLocksLevelsUntilUnlockedAndLoadsAnOpenOne()
	{
		// Level unlocks are read from this file, and it is deleted after the last check.
		string prefs = Path.GetTempFileName();
		File.WriteAllText(prefs, "LockedLevel1=0\nLockedLevel3=5\n");
		// 60 445 leads back from the picker to the main menu before the picker is opened again.
		Play play = Menu(prefs).Do("click 100 180", "wait 0.04", "click 60 445", "wait 0.04");
		Assert.Contains(") menu_Play_N", play.Screen());
		string screen = play.Do("click 100 180", "wait 0.04").Screen();
		Assert.Contains(Full + "level screen", screen);
		// Splitting on the marker gives one piece more than the number of lock textures, so 4
		// locks.
		Assert.Equal(4, screen.Split(") lock").Length - 1);
		// The lock at x 368 sits over 390 210, which loads nothing below.
		Assert.Contains("(x:368.00, y:168.00, width:40.00, height:60.00) lock", screen);
		Assert.DoesNotContain("(x:188.00, y:168.00", screen);
		Assert.DoesNotContain("(x:558.00, y:168.00", screen);
		Assert.DoesNotContain("Loaded scene 2", play.Do("click 390 210", "wait 0.04").Output);
		// A stored 5 opens level 3 as well.
		Assert.Contains("Loaded scene 3 \"level3\"", play.Do("click 580 210", "wait 0.04").Output);
		File.Delete(prefs);
	}

	// M4
	[Fact]
	public void HelpShowsTheHelpImageAndBackReturns()
	{
		Play play = Menu().Do("click 100 320", "wait 0.04");
		Assert.Contains(Full + "Help", play.Screen());
		Assert.Contains(") menu_Play_N", play.Do("click 40 295", "wait 0.04").Screen());
	}

	// M5
	[Fact]
	public void MusicButtonStopsTheMusicAndRestartsItWithTheClick()
	{
		Play play = Menu().Do("click 730 40", "wait 0.04");
		// The menu music plays on the Menu object's AudioSource.
		AudioSource audio = GameObject.Find("Menu").audio;
		Assert.False(audio.isPlaying);
		Assert.Contains(") music_off", play.Screen());
		// What the click prints and what the next frames print are joined, since either may hold
		// the sounds.
		string played = play.Printed("click 730 40") + play.Printed("wait 0.04");
		Assert.Contains("sound menu_music", played);
		Assert.Contains("sound click", played);
		Assert.True(audio.isPlaying);
		Assert.Contains(") music_on", play.Screen());
	}

	// M6
	[Fact]
	public void MoreGamesOpensTheStorePage()
	{
		Assert.Contains("OpenURL https://apps.example/artist/studio/id000000000", Menu().Do("click 100 390", "wait 0.04").Output);
	}

	// M7
	[Fact]
	public void EscapeOpensTheQuitDialogNoClosesItAndYesQuits()
	{
		Play play = Menu().Do("key Escape", "wait 0.04");
		Assert.Contains("(x:305.00, y:250.00, width:150.00, height:65.00) Yes_OFF", play.Screen());
		string screen = play.Do("click 428 380", "wait 0.04").Screen();
		Assert.Contains(") menu_Play_N", screen);
		Assert.DoesNotContain("dialog_frame", screen);
		// 380 280 is Yes on the reopened dialog; its click or the next frames print Quit.
		Assert.Contains("Quit", play.Do("key Escape", "wait 0.04").Printed("click 380 280") + play.Printed("wait 0.04"));
	}

	// The quit dialog wins over the picker and No goes back to it; Escape while loading waits for the end of loading.
	[Fact]
	public void QuitDialogComesOverThePickerAndAfterLoading()
	{
		Play play = Menu().Do("click 100 180", "wait 0.04", "key Escape", "wait 0.04");
		Assert.Contains(") dialog_frame", play.Screen());
		Assert.Contains(Full + "level screen", play.Do("click 428 380", "wait 0.04").Screen());
		// Escape one second into loading shows no dialog until loading ends at about 11.2 s.
		play = new Play("0").Do("wait 1", "key Escape", "wait 0.04");
		Assert.DoesNotContain("dialog_frame", play.Screen());
		Assert.Contains(") dialog_frame", play.Do("wait 10.2").Screen());
	}
}
