using System;
using UnityEngine;
using Xunit;

public class EnemyTests
{
	// Calls what a test hands it from OnGUI, where Unity lets GUI draw: for the radar's DrawBlipsFor… methods.
	public class Gui : MonoBehaviour
	{
		public Action draw;

		void OnGUI()
		{
			draw();
		}
	}

	// Starts the level and puts the player at x, z (the player's pivot stands 1 above the ground).
	static Play At(string level, float x, float z)
	{
		Play play = new Play(level).Do("wait 0.1");
		Move(x, z);
		return play;
	}

	static void Move(float x, float z)
	{
		GameObject.Find("Player").transform.position = new Vector3(x, 1f, z);
	}

	static float Health
	{
		get { return PlayerProperties.playerHealth; }
	}

	static bool Plays(string enemy, string clip)
	{
		return GameObject.Find(enemy).GetComponentInChildren<Animation>().IsPlaying(clip);
	}

	static string[] Lines(string text)
	{
		return text.Split(Environment.NewLine);
	}

	// The enemy dies as the player's hit kills it (PlayerFire.KillEnemy): its dying clip plays above the AI's clips.
	static void Die(string enemy)
	{
		Animation model = GameObject.Find(enemy).GetComponentInChildren<Animation>();
		model["Daying_on_back"].layer = 10;
		model.Play("Daying_on_back", PlayMode.StopAll);
	}

	// E1
	[Fact]
	public void SoldierWithin20FacesThePlayerFlashesAndDrainsWithBlood()
	{
		Play play = new Play("1").Do("wait 0.1");
		Assert.True(Plays("Soldier", "walk"));
		Move(-50, -66); // 10.6 from the soldier, over 50 from the tank
		play.Do("wait 0.2");
		Assert.Equal(998f, Health, 2);
		string objects = play.Objects();
		Assert.Contains("Soldier [Untagged] (-40.0, 0.0, -69.3) yaw 288 plays sit_firing", objects);
		Assert.Contains("muzzleFlame(Clone)", objects);
		Assert.Contains(") blood", play.Screen());
	}

	// E1: levels 5 and 6 idle out of range; no fire while paused or once health is below 0 (0 still counts).
	[Fact]
	public void SoldierIdlesOnLevel5AndHoldsFireWhilePausedOrBelowZero()
	{
		new Play("5").Do("wait 0.1");
		Assert.True(Plays("Soldier", "idle"));
		At("1", -50, -66).Do("pause", "wait 0.1");
		Assert.Equal(1000f, Health);
		Play play = At("1", -50, -66);
		PlayerProperties.playerHealth = 0;
		play.Do("wait 0.1");
		Assert.Equal(-0.2f, Health, 4);
		Assert.DoesNotContain("blood", play.Screen());
	}

	// E2
	[Fact]
	public void RifleSoldierWithin30FiresSparksAndDrainsWithBlood()
	{
		Play play = At("1", 30, 52); // 20 from the rifle soldier, 41 from the gun soldier
		Assert.Contains("sound player_hit (x3)", play.Printed("wait 0.6"));
		Assert.Equal(998.8f, Health, 2); // 0.4 a shot
		Assert.True(Plays("RifleSoldier", "fireSitting"));
		string objects = play.Objects();
		Assert.Contains("bullet(Clone)", objects);
		Assert.Single(Lines(objects), line => line.StartsWith("muzzleFlame(Clone)"));
		Assert.Contains(") blood", play.Screen());
	}

	// E2: aiming at a soldier makes none fire from beyond 30 or while paused.
	[Fact]
	public void AimedAtSoldiersHoldFireBeyond30AndWhilePaused()
	{
		Play play = new Play("1").Do("axis Mouse X 2", "wait 0.02", "axis Mouse X 0");
		Assert.DoesNotContain("player_hit", play.Printed("wait 0.5"));
		play.Do("click 15 15", "wait 0.02");
		Move(30, 52);
		Assert.DoesNotContain("player_hit", play.Printed("wait 0.5"));
		Assert.Equal(1000f, Health);
	}

	// E2: after 15 rounds it holds fire (and drain) about 3 s.
	[Fact]
	public void RifleSoldierPausesAfterABurstOf15()
	{
		Play play = At("1", 30, 52);
		Assert.Contains("sound player_hit (x15)", play.Printed("wait 4"));
		float health = Health;
		Assert.DoesNotContain("player_hit", play.Printed("wait 1"));
		Assert.Equal(health, Health);
	}

	// E2
	[Fact]
	public void DyingRifleSoldierStopsFiring()
	{
		Play play = At("1", 30, 52).Do("wait 0.2");
		Die("RifleSoldier");
		play.Do("wait 0.02");
		float health = Health;
		Assert.DoesNotContain("player_hit", play.Printed("wait 1"));
		Assert.Equal(health, Health);
		Assert.DoesNotContain("blood", play.Screen());
	}

	// E2: the player's machine-gun fire must not hide the player from the enemies' rays.
	[Fact]
	public void RifleSoldierStillDrainsAfterThePlayerFires()
	{
		Play play = new Play("1").Do("wait 0.1", "touch 740 100", "wait 0.1");
		Move(30, 52);
		play.Do("wait 0.2");
		Assert.Equal(999.6f, Health, 2);
	}

	// E3
	[Fact]
	public void SniperWithinAttackDistanceAttacksWithBulletsSparksAndSounds()
	{
		Play play = At("1", 66.68f, -38.5f); // 3 from the sniper
		string output = play.Printed("wait 1.1");
		Assert.True(Plays("Sniper", "attack"));
		Assert.Contains("target hited", output);
		Assert.Contains("sound sniper_attack", output);
		Assert.Single(Lines(play.Objects()), line => line.StartsWith("muzzleFlame(Clone)"));
	}

	// E3: fire-ready, then pointing nearer, only inside the activation distance; a dead player sends it idle.
	[Fact]
	public void SniperGetsFireReadyThenPointingInsideActivationAndIdlesForADeadPlayer()
	{
		Play play = new Play("1").Do("wait 0.1");
		Assert.False(Plays("Sniper", "fireReady"));
		Move(52, -30); // 20 from the sniper
		play.Do("wait 0.1");
		Assert.True(Plays("Sniper", "fireReady"));
		Move(60.62f, -35); // 10 from the sniper, 20 from its lookout
		play.Do("wait 0.1");
		Assert.True(Plays("Sniper", "pointing"));
		Move(66.68f, -38.5f);
		play.Do("wait 0.3");
		PlayerProperties.playerHealth = 0;
		play.Do("wait 0.02");
		Assert.True(Plays("Sniper", "idle"));
		Assert.False(Plays("Sniper", "attack"));
	}

	// E4
	[Fact]
	public void PatrolRunsAtThePlayerOnFollowAndAttacksWithin30()
	{
		Play play = new Play("1").Do("wait 0.1", "send Patrol followplayer");
		Assert.Equal(79.9f, GameObject.Find("Patrol").transform.position.x, 3);
		Assert.True(Plays("Patrol", "run"));
		Move(60, 0);
		Assert.Contains("target hited", play.Printed("wait 0.6"));
		Assert.Equal(997.6f, Health, 2); // 0.8 a shot
		Assert.True(Plays("Patrol", "fireSitting"));
		Assert.Single(Lines(play.Objects()), line => line.StartsWith("muzzleFlame(Clone)")); // one spark, still burning
		Assert.Contains(") blood", play.Screen());
	}

	// E4
	[Fact]
	public void DyingPatrolNeitherMovesNorFires()
	{
		Play play = At("1", 60, 0).Do("wait 0.2");
		Die("Patrol");
		play.Do("wait 0.02", "send Patrol followplayer");
		Assert.Equal(80f, GameObject.Find("Patrol").transform.position.x, 3);
		float health = Health;
		Assert.DoesNotContain("player_hit", play.Printed("wait 0.5"));
		Assert.Equal(health, Health);
		Assert.DoesNotContain("blood", play.Screen());
	}

	// E5
	[Fact]
	public void TankWithin50TurnsAndDrainsUntilARocketDestroysIt()
	{
		Play play = new Play("1").Do("wait 0.1", "set Player PlayerFire SelWeapon 3", "send Player changeWeapon",
			"axis Mouse X 1", "wait 0.24", "axis Mouse X 0");
		Move(-1, -40); // 40 from the tank, facing it
		float health = Health;
		play.Do("wait 0.02");
		Assert.Equal(health - 2, Health, 3);
		play.Do("wait 0.1");
		Assert.Equal(health - 2, Health, 3); // 2 a shot, 0.2 s apart
		play.Do("wait 0.5");
		Assert.Contains(") blood", play.Screen());
		Assert.Single(Lines(play.Objects()), line => line.StartsWith("muzzleFlame(Clone)"));
		Assert.InRange(GameObject.Find("Tank").GetComponent<TankEnemies>().model.eulerAngles.y, 300f, 359.9f);
		play.Do("touch 740 100", "wait 1");
		string objects = play.Objects();
		Assert.Contains("tankEffect(Clone)", objects);
		Assert.Contains("Tank [finish]", objects);
		Assert.Contains(" Destroy", objects);
		Assert.True(GameObject.Find("Tank").GetComponent<TankEnemies>().ISblast);
		health = Health;
		play.Do("wait 0.2");
		Assert.Equal(health, Health);
		Assert.DoesNotContain("blood", play.Screen());
	}

	// E6
	[Fact]
	public void EnemyBulletFliesOnAndVanishesAfterASecondOrExplodesAtContact()
	{
		Play play = new Play("1").Do("wait 0.1", "key Space", "wait 0.5");
		Assert.InRange(GameObject.Find("bullet(Clone)").transform.position.magnitude, 28f, 29f);
		play.Do("wait 0.6");
		string objects = play.Objects();
		Assert.DoesNotContain("bullet(Clone)", objects);
		Assert.DoesNotContain("explosion(Clone)", objects);
		Move(25, -14.2f); // in the next bullet's path
		play.Do("set Turret Enemy_Weapon_script init False", "key Space");
		Assert.Contains("target hited", play.Printed("wait 0.4"));
		objects = play.Objects();
		Assert.DoesNotContain("bullet(Clone)", objects);
		Assert.Contains("explosion(Clone)", objects);
		// The lying sniper's bullets meet the ground near (37.4, 0, -64.8): the burst stands there.
		new Play("1").Do("set LyingSniper SniperEnemyAI sniperOutRange 95", "set LyingSniper SniperEnemyAI attackDist 85",
			"set LyingSniper SniperEnemyAI enemyActivationDistance 100", "wait 0.5");
		Assert.InRange(Vector3.Distance(GameObject.Find("explosion(Clone)").transform.position, new Vector3(37.4f, 0, -64.8f)), 0f, 0.3f);
	}

	// E7
	[Fact]
	public void TurretFiresOneBulletAtThePlayerOnTheFirstSpaceOnly()
	{
		Play play = new Play("1").Do("wait 0.1", "key Space", "wait 0.02");
		Assert.Contains("bullet(Clone) [Untagged] (25.0, 1.0, -15.0) yaw 315", play.Objects());
		play.Do("key Space", "wait 0.02");
		Assert.Single(Lines(play.Objects()), line => line.StartsWith("bullet(Clone)"));
	}

	// R1
	[Fact]
	public void RadarDrawsItsBackgroundAndThePlayersBlip()
	{
		string[] screen = Lines(new Play("1").Do("wait 0.1").Screen());
		Assert.Contains("texture (x:-12.00, y:372.00, width:120.00, height:120.00) radar", screen);
		Assert.Contains("texture (x:48.00, y:432.18, width:6.00, height:6.00) blip_player", screen);
	}

	// R1: blips turn with the centre's yaw, each DrawBlipsFor… draws its group, and far ones (over 200) are left out.
	[Fact]
	public void RadarTurnsBlipsByTheCentresYawAndLeavesOutFarOnes()
	{
		Play play = new Play("1").Do("axis Mouse X 1", "wait 0.12", "axis Mouse X 0");
		RadarSystem radar = GameObject.Find("Radar").GetComponent<RadarSystem>();
		radar.gameObject.AddComponent<Gui>().draw = () => { radar.DrawBlipsForTankBody(); radar.DrawBlipsForSniperEnemy(); };
		string[] screen = Lines(play.Do("wait 0.02").Screen());
		Assert.Contains("texture (x:72.00, y:432.00, width:6.00, height:6.00) blip", screen);
		Assert.Contains("texture (x:60.00, y:411.21, width:6.00, height:6.00) blip_sniper", screen);
		radar.centerObject = GameObject.Find("Tank").transform;
		Assert.Contains("texture (x:48.00, y:408.00, width:6.00, height:6.00) blip_player", Lines(play.Do("wait 0.02").Screen()));
		Move(0, 150);
		Assert.DoesNotContain("blip_player", play.Do("wait 0.02").Screen());
	}

	// B1
	[Fact]
	public void BasketballFallsAndFliesForwardOnF()
	{
		Play play = new Play("7").Do("wait 0.1");
		Rigidbody ball = GameObject.Find("Basketball").GetComponent<Rigidbody>();
		Assert.False(ball.useGravity);
		play.Do("key F", "wait 0.02");
		Assert.True(ball.useGravity);
		Assert.Equal(10f, ball.velocity.z, 3);
		Assert.True(ball.velocity.y < 0);
	}
}
