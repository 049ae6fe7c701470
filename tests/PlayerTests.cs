/*
 * Drives the player's weapons, effects, ambient audio flags and prison actions through Play,
 * reading PlayerFire, PlayerProperties and gameGUI state between commands. Turning is done by
 * setting the Mouse X axis for one 0.02 s frame and then zeroing it, so each step turns by a fixed
 * amount; touch 740 100 fires, and a third number holds the touch for that many seconds. Last
 * reads the newest object in the objects listing, which is how the spawned hit effect is found.
 * Two tests write prefs to a temp file and start a second Play on it to check what a new start
 * takes back.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class PlayerTests
{
	static PlayerFire Fire()
	{
		// Looked up on every call, so it finds the current scene's Player after a new Play.
		return GameObject.Find("Player").GetComponent<PlayerFire>();
	}

	static string Last(Play play)
	{
		// Takes the last line of the listing and its first word; with a single line LastIndexOf
		// gives −1 and the whole line is used, so "dirtEffect(Clone) [Untagged] ..." gives
		// "dirtEffect(Clone)".
		string objects = play.Objects().TrimEnd();
		return objects.Substring(objects.LastIndexOf('\n') + 1).Split(' ')[0];
	}

	// P1
	[Fact]
	public void FireButtonShootsRoundsWithFlameSoundAndEffect()
	{
		Play play = new Play("1").Do("axis Mouse X 16", "wait 0.02", "axis Mouse X 0", "touch 740 100", "wait 0.02");
		Assert.Contains("sound machine_gun_shot", play.Output);
		Assert.Contains("texFire_f", play.Screen());
		string objects = play.Objects();
		Assert.Contains("gunFireFlame(Clone)", objects);
		Assert.Contains("dirtEffect(Clone)", objects);
		// One round is spent from 30, leaving 29.
		Assert.Equal(29, Fire().playerGunBurst);
		play.Do("wait 0.1", "touch 740 100 1", "wait 1");
		// Holding the fire point 1 s more leaves 18 to 21, some nine to twelve more rounds.
		Assert.InRange(Fire().playerGunBurst, 18, 21);
	}

	// P1, P3: what the centre ray meets gives the effect (tank at 180, surfaces at 240 to 345)
	[Fact]
	public void EachSurfaceGivesItsEffect()
	{
		// One entry per turn step; the empty entry only asks that some effect spawned, since every
		// name ends in Effect(Clone).
		string[] effects = { "metal", "dirt", "metal", "concrete", "concrete", "wood", "", "metal", "dirt" };
		Play play = new Play("1");
		for (int i = 0; i < effects.Length; i++)
		{
			// The first step turns 12, the second 4 and the rest 1 each, stepping across the tank
			// and the surfaces behind it.
			play.Do("axis Mouse X " + (i == 0 ? 12 : i == 1 ? 4 : 1), "wait 0.02", "axis Mouse X 0", "touch 740 100", "wait 0.12");
			Assert.EndsWith(effects[i] + "Effect(Clone)", Last(play));
		}
		Assert.Equal(999.9999f, PlayerProperties.playerHealth);
		Assert.DoesNotContain("Health [Health]", play.Objects());
		Assert.Contains("sound metal_hit", play.Output);
		// With the rocket launcher, turning back by 5 lands the shot on concrete.
		play.Do("set Player PlayerFire SelWeapon 3", "send Player changeWeapon", "axis Mouse X -5", "wait 0.02", "axis Mouse X 0", "touch 740 100", "wait 0.02");
		Assert.Equal("concreteEffect(Clone)", Last(play));
		// A second apart from the last launch, a rocket at the tank gives the tank effect.
		play.Do("axis Mouse X 4", "wait 0.02", "axis Mouse X 0", "wait 1", "touch 740 100", "wait 0.02");
		Assert.Equal("tankEffect(Clone)", Last(play)); // metalblast
	}

	// P2
	[Fact]
	public void GunReloadsAfterThirtyRoundsAndHoldsFireFourSeconds()
	{
		Play play = new Play("1");
		PlayerPrefs.SetString("SoundOn", "True");
		// With one round left, the next shot starts the reload and refills the burst to 30.
		play.Do("set Player PlayerFire playerGunBurst 1", "touch 740 100", "wait 0.02");
		Assert.Contains("sound reload", play.Output);
		Assert.Matches("GunMachine .* plays Reload", play.Objects());
		Assert.Equal(30, Fire().playerGunBurst);
		// 3.9 s of holding fire prints no shot; 0.2 s more does, so the hold is about 4 s.
		play.Do("touch 740 100 3.9");
		Assert.DoesNotContain("shot", play.Printed("wait 3.9"));
		play.Do("touch 740 100 0.2");
		Assert.Contains("machine_gun_shot", play.Printed("wait 0.2"));
	}

	// P3
	[Fact]
	public void PistolFiresEightRoundsAndRocketDestroysTheTank()
	{
		// Holding fire 3 s with the pistol gives eight shots, then its reload clip plays.
		Play play = new Play("1").Do("wait 0.02", "set Player PlayerFire SelWeapon 1", "send Player changeWeapon", "touch 740 100 3", "wait 3");
		Assert.Contains("sound pistol_shot (x8)", play.Output);
		Assert.Matches("GunTT .* plays TTReload", play.Objects());
		play.Do("set Player PlayerFire SelWeapon 3", "send Player changeWeapon", "axis Mouse X 12", "wait 0.02", "axis Mouse X 0", "touch 740 100", "wait 0.02");
		Assert.Contains("sound rocket_launch", play.Output);
		Assert.Contains("rlRocket(Clone) [rocket]", play.Objects());
		// After this launch the rocket counter reads 9, and the tank score counts at once.
		Assert.Equal(9, Fire().counterRL);
		Assert.Equal(1, gameGUI.currentTankscore);
		play.Do("wait 5.1");
		// The destroyed tank is gone from the listing within 5.1 s.
		Assert.DoesNotContain("Tank [", play.Objects());
	}

	// P3: the launcher stops when its rockets run out
	[Fact]
	public void RocketLauncherStopsWhenOutOfRockets()
	{
		// With one rocket left, one launch fires and then nothing more for 2 s of held fire.
		Play play = new Play("1").Do("wait 0.02", "set Player PlayerFire SelWeapon 3", "set Player PlayerFire counterRL 1", "send Player changeWeapon", "touch 740 100", "wait 0.02");
		Assert.Contains("sound rocket_launch", play.Output);
		Assert.DoesNotContain("rlRocket [", play.Objects());
		play.Do("touch 740 100 2");
		Assert.DoesNotContain("rocket_launch", play.Printed("wait 2"));
	}

	// P4
	[Fact]
	public void EachEnemyHitDiesWithBloodSoundAndAKill()
	{
		Play play = new Play("1");
		for (int i = 0; i < 5; i++)
			play.Do("axis Mouse X 2", "wait 0.02", "axis Mouse X 0", "touch 740 100", "wait 0.12");
		string objects = play.Objects();
		foreach (string enemy in new[] { "RifleSoldier", "GunSoldier", "Patrol", "Sniper", "LyingSniper" })
			Assert.Contains(enemy + " [finish]", objects);
		// Splitting on a clip name counts the enemies playing it: two on their belly, three on
		// their back.
		Assert.Equal(2, objects.Split("Daying_on_belt").Length - 1);
		Assert.Equal(3, objects.Split("Daying_on_back").Length - 1);
		Assert.Equal(5, objects.Split("bloodEffect(Clone)").Length - 1);
		Assert.Matches("sound enemy_die[12]", play.Output);
		Assert.Equal(5, gameGUI.currentscore);
	}

	// P5
	[Fact]
	public void PistolChoiceIsSavedAndTakenBackAtTheNextStart()
	{
		string prefs = Path.GetTempFileName();
		// The first start already saves a choice for the machine gun.
		Play play = new Play("1", prefs).Do("wait 0.02");
		Assert.Contains("SelectedGun=1", File.ReadAllText(prefs));
		play.Do("set Player PlayerFire SelWeapon 1", "send Player changeWeapon");
		// Choosing SelWeapon 1 saves 2, so the stored number is not SelWeapon itself.
		Assert.Contains("SelectedGun=2", File.ReadAllText(prefs));
		Assert.DoesNotContain("GunMachine", play.Objects());
		// A new Play on the same file starts from the saved pistol; the file is deleted before the
		// checks.
		play = new Play("1", prefs).Do("wait 0.02", "touch 740 100", "wait 0.02");
		File.Delete(prefs);
		Assert.Equal(1, Fire().SelWeapon);
		PlayerProperties properties = GameObject.Find("Player").GetComponent<PlayerProperties>();
		Assert.True(properties.GunTT.activeSelf);
		Assert.False(properties.GunMachine.activeSelf);
		Assert.Contains("sound pistol_shot", play.Output);
		PlayerPrefs.SetInt("SelectedGun", 0); // no choice saved, as at the first launch: the machine gun
		play.Do("send Player loadPlayerProperties");
		Assert.True(properties.GunMachine.activeSelf);
		Assert.False(properties.GunTT.activeSelf);
		PlayerProperties.playerHealth = 10;
		play.Do("set Player PlayerProperties playerAmmos 3", "send Player resetPlayerProperties");
		// Reset brings health back to 1000 and ammo back to 30, whatever they were.
		Assert.Equal(1000f, PlayerProperties.playerHealth);
		Assert.Equal(30, properties.playerAmmos);
	}

	// P6
	[Fact]
	public void MovingPlaysBreathSimpleAndStandingIdleBreath()
	{
		// On the editor platform the Vertical axis moves the player; below, Android moves by touch
		// instead.
		Play play = new Play("1").Do("platform WindowsEditor", "axis Vertical 1", "wait 0.04");
		Assert.Contains("plays BreathSimple", play.Objects());
		// While moving, the breath clip runs at speed 4.
		Assert.Equal(4f, GameObject.Find("BreathAnim").animation["BreathSimple"].speed);
		play.Do("axis Vertical 0", "wait 0.04");
		Assert.Contains("plays IdleBreath", play.Objects());
		// A touch held 0.1 s counts as moving while it lasts, and standing again 0.1 s later.
		play.Do("platform Android", "touch 100 100 0.1", "wait 0.04");
		Assert.Contains("plays BreathSimple", play.Objects());
		play.Do("wait 0.1");
		Assert.Contains("plays IdleBreath", play.Objects());
	}

	// P7
	[Fact]
	public void LockOnReplacesTheCrosshairOverTheEnemy()
	{
		Play play = new Play("1").Do("axis Mouse X 2", "wait 0.02", "axis Mouse X 0", "wait 0.02");
		string screen = play.Screen();
		Assert.DoesNotContain("targetPointer", screen);
		Assert.Matches(@"\(x:396\.00, y:[\d.]+, width:8\.00, height:8\.00\) lock_on", screen);
		// The lock-on also tilts the camera down 1 to 1.3 degrees.
		Assert.InRange(Camera.main.transform.eulerAngles.x, 1f, 1.3f);
		// Turning 4 more leaves the enemy, and the crosshair comes back.
		play.Do("axis Mouse X 4", "wait 0.02", "axis Mouse X 0", "wait 0.02");
		screen = play.Screen();
		Assert.Contains("targetPointer", screen);
		Assert.DoesNotContain("lock_on", screen);
		play = new Play("1").Do("axis Mouse X 2", "wait 0.02", "axis Mouse X 0", "wait 0.02");
		Camera.main.transform.Rotate(-30, 0, 0); // up at the sky: the ray meets nothing
		screen = play.Do("wait 0.02").Screen();
		Assert.Contains("targetPointer", screen);
		Assert.DoesNotContain("lock_on", screen);
	}

	// P8
	[Fact]
	public void AmbientFlagsFollowTheirTimersAndLowHealthBreathes()
	{
		// No ambient flag is set at 0.9 s; birds follows by 1.1 s.
		Play play = new Play("1").Do("wait 0.9");
		PlayerFire fire = Fire();
		Assert.False(fire.isPlayBirdsAudio || fire.isbreathe);
		play.Do("wait 0.2");
		Assert.True(fire.isPlayBirdsAudio);
		// With birds cleared, wind is set within 8 s, birds again 7 s later and crow 4 s after
		// that.
		play.Do("set Player PlayerFire isPlayBirdsAudio False", "wait 8");
		Assert.True(fire.isPlayWindCrossingAudio);
		Assert.False(fire.isPlayBirdsAudio || fire.isPlayCrowAudio);
		play.Do("wait 7");
		Assert.True(fire.isPlayBirdsAudio);
		play.Do("wait 4");
		Assert.True(fire.isPlayCrowAudio);
		// At 499 health the breathing flag is set within a frame.
		PlayerProperties.playerHealth = 499;
		play.Do("wait 0.02");
		Assert.True(fire.isbreathe);
	}

	// P8
	[Fact]
	public void PlayerCallsStartBuildingFirePlayAClipAndEndTheGame()
	{
		// After turning 19 and firing, BuildingFire spawns fire and smoke at the same point.
		Play play = new Play("1").Do("axis Mouse X 19", "wait 0.02", "axis Mouse X 0", "touch 740 100", "wait 0.02", "send Player BuildingFire");
		string objects = play.Objects();
		Assert.Contains("buildingFire(Clone) [Untagged] (-77.3, 1.5, 20.7)", objects);
		Assert.Contains("buildingSmoke(Clone) [Untagged] (-77.3, 1.5, 20.7)", objects);
		// Any clip passed in is printed by name as it plays.
		Fire().PlayAudioClip(new AudioClip("bell", 1f), Vector3.zero, 1f, 5f);
		Assert.Contains("sound bell", play.Printed("wait 0.02"));
		play.Do("send Player GameEndWrongly", "wait 0.04");
		Assert.Contains("failed_logo", play.Screen());
	}

	// P9
	[Fact]
	public void OpenGateSlidesTheGrilAndHealthboxHeals()
	{
		Play play = new Play("5").Do("click 400 240", "wait 0.02");
		gameGUI.open_gate = true;
		PlayerProperties.playerHealth = 600;
		// Strafing 1 s reaches the healthbox, which adds 300 to 600 and is then removed.
		play.Do("axis Horizontal 1", "wait 1", "axis Horizontal 0", "wait 0.02");
		Assert.Equal(900f, PlayerProperties.playerHealth);
		Assert.DoesNotContain("HealthBox", play.Objects());
		GameObject.Find("Player").transform.position = new Vector3(0, 1f, 0);
		play.Do("axis Vertical 1", "wait 1", "axis Vertical 0", "wait 6.5");
		// After 7.5 s the prisoner is not yet released; after 8.5 s it is.
		Assert.False(Prison1.released);
		play.Do("wait 1");
		Assert.True(Prison1.released);
		// With the gate open the gril has slid from x 5 to x 12.
		Assert.Contains("Gril [Untagged] (12.0, 1.0, 20.0)", play.Objects());
	}

	// P9: the gril waits for the open gate; the healthbox gives 999 at most
	[Fact]
	public void ClosedGateKeepsTheGrilAndHealthboxCapsAt999()
	{
		Play play = new Play("6").Do("click 400 240", "wait 0.02", "axis Horizontal 1", "wait 1", "axis Horizontal 0");
		// From full health the healthbox stops at 999.
		Assert.Equal(999f, PlayerProperties.playerHealth);
		GameObject.Find("Player").transform.position = new Vector3(0, 1f, 0);
		play.Do("axis Vertical 1", "wait 1", "axis Vertical 0", "wait 1");
		Assert.Contains("Gril [Untagged] (5.0, 1.0, 20.0)", play.Objects());
		// The prison is opened, but with open_gate still false the gril stays at x 5.
		Assert.True(GameObject.Find("Player").GetComponent<Prison1>().open);
	}
}
