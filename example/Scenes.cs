// Unity's part: the build list of scenes, made of the game's scripts with their inspector values.
// Art is blank placeholder textures, sounds are named clips that the stand-in's speaker prints.
using UnityEngine;

/// <summary>
/// Scenes builds every scene of the build list. Register pairs each build index with a builder
/// method, and each builder creates the scene's objects and fills their components' public fields.
/// Those fields and the tags set here are what the game scripts look up at run time.
/// </summary>
public static class Scenes
{
	// Targets stand on a ring of this radius around the player's start, at these yaws (degrees).
	public const float Ring = 80f;

	/// <summary>
	/// Index 0 is "menu", indices 1 to 6 are "level1" to "level6", and all six share the Level
	/// builder. Index 7 is "basketball".
	/// </summary>
	public static void Register()
	{
		EngineHost.RegisterScene(0, "menu", Menu);
		for (int level = 1; level <= 6; level++)
			EngineHost.RegisterScene(level, "level" + level, Level);
		EngineHost.RegisterScene(7, "basketball", Basketball);
	}

	/// <summary>
	/// Every texture is 8 by 8 pixels, so only its name tells one apart from another.
	/// </summary>
	static Texture2D Tex(string name)
	{
		return new Texture2D(8, 8) { name = name };
	}

	static AudioClip Sound(string name)
	{
		return new AudioClip(name, 1f);
	}

	/// <summary>
	/// SetParent with worldPositionStays false comes before localPosition, so the position is taken
	/// relative to the parent. With a null parent the object stays at the root and localPosition is
	/// its world position.
	/// </summary>
	static GameObject Make(string name, Vector3 localPosition, Transform parent, string tag = "Untagged")
	{
		GameObject g = new GameObject(name);
		g.tag = tag;
		g.transform.SetParent(parent, false);
		g.transform.localPosition = localPosition;
		return g;
	}

	/// <summary>
	/// The center is an offset in the object's local space. Enemy passes half the box height here
	/// so the collider's bottom sits at the object's origin.
	/// </summary>
	static BoxCollider Box(GameObject g, Vector3 size, Vector3 center)
	{
		BoxCollider box = g.AddComponent<BoxCollider>();
		box.size = size;
		box.center = center;
		return box;
	}

	/// <summary>
	/// Each clip is added under its own name. This lets a later lookup by clip name find it, as
	/// KillEnemy's model["Daying_on_back"] does.
	/// </summary>
	static Animation Animate(GameObject g, params AnimationClip[] clips)
	{
		Animation animation = g.AddComponent<Animation>();
		foreach (AnimationClip clip in clips)
			animation.AddClip(clip, clip.name);
		return animation;
	}

	static GameObject Prefab(string name)
	{
		return EngineHost.Prefab(new GameObject(name));
	}

	/// <summary>
	/// Only the last named.Length styles get the given names and a texture of the same name;
	/// earlier styles are "text" plus their index and have no background. Example: Skin(29, six
	/// names) makes text0 to text22, then index 23 takes named[23 - 29 + 6] = named[0], "resume",
	/// up to "level6_popup" at 28. Skin(6) gives text0 to text5.
	/// </summary>
	static GUISkin Skin(int count, params string[] named)
	{
		GUISkin skin = new GUISkin { name = "skin", customStyles = new GUIStyle[count] };
		for (int i = 0; i < count; i++)
		{
			string name = i >= count - named.Length ? named[i - count + named.Length] : "text" + i;
			skin.customStyles[i] = new GUIStyle { name = name };
			skin.customStyles[i].normal.background = i >= count - named.Length ? Tex(name) : null;
		}
		return skin;
	}

	static void Menu()
	{
		GameObject menu = new GameObject("Menu");
		live_manue script = menu.AddComponent<live_manue>();
		script.onbuttonclick = Sound("click");
		script.loadingtexture = Tex("loading_bar_frame");
		script.progressBarEmpty = Tex("progress_bar_empty");
		script.progressBarFull = Tex("progress_bar_full");
		// The menu music is assigned and started while the scene is built, not from a script.
		menu.audio.clip = Sound("menu_music");
		menu.audio.Play();
	}

	static void Basketball()
	{
		// The ground is 1 unit thick and centred at y -0.5, so its top face is at y 0.
		Box(Make("Ground", new Vector3(0, -0.5f, 0), null, "Terrain"), new Vector3(100, 1, 100), Vector3.zero);
		GameObject ball = Make("Basketball", new Vector3(0, 1, 0), null);
		Box(ball, Vector3.one * 0.5f, Vector3.zero);
		ball.AddComponent<Rigidbody>().useGravity = false;
		ball.AddComponent<Basketball>().power = 500;
	}

	// One builder for the six levels; levels 5 and 6 add the prison and their popups.
	static void Level()
	{
		// The level number is read from the scene being built. It is used only to decide whether
		// the prison parts of levels 5 and 6 are added.
		int level = Application.loadedLevel;
		Box(Make("Ground", new Vector3(0, -0.5f, 0), null, "Terrain"), new Vector3(400, 1, 400), Vector3.zero);

		// Each enemy shares the bullet, flame and blood created here. The bullet has gravity off
		// and gets the explosion prefab.
		GameObject explosion = Prefab("explosion");
		GameObject bullet = Prefab("bullet");
		Box(bullet, Vector3.one * 0.2f, Vector3.zero);
		bullet.AddComponent<Rigidbody>().useGravity = false;
		bullet.AddComponent<Bullet_script>().explosion_Prefab = explosion;
		GameObject flame = Prefab("muzzleFlame");
		Texture2D blood = Tex("blood");

		GameObject player = Make("Player", new Vector3(0, 1f, 0), null, "Player");
		PlayerFire fire = player.AddComponent<PlayerFire>();
		CharacterController character = player.GetComponent<CharacterController>();
		// With the player at y 1, centre 1 and height 4, the capsule's bottom is at 1 + 1 - 2 = 0,
		// on the ground's top face.
		character.height = 4f;
		character.center = new Vector3(0, 1, 0);
		PlayerProperties properties = player.AddComponent<PlayerProperties>();
		gameGUI gui = player.AddComponent<gameGUI>();
		player.AddComponent<AudioSource>();
		player.AddComponent<FPSInputController>();
		MouseLook look = player.AddComponent<MouseLook>();
		FirstPersonControl control = player.AddComponent<FirstPersonControl>();

		// The camera is tagged MainCamera, which is the tag RadarSystem's OnGUI draws blips for.
		// It also gets a 1 by 2 by 1 box collider.
		GameObject eye = Make("Main Camera", new Vector3(0, 0.6f, 0), player.transform, "MainCamera");
		Camera camera = eye.AddComponent<Camera>();
		Box(eye, new Vector3(1, 2, 1), Vector3.zero);
		looktarget lockOn = eye.AddComponent<looktarget>();
		lockOn.TargetLockOnTexture = Tex("lock_on");
		lockOn.CurrentCamera = camera;
		Animate(Make("BreathAnim", Vector3.zero, eye.transform),
			new AnimationClip("BreathSimple", 1f, WrapMode.Loop), new AnimationClip("IdleBreath", 2f, WrapMode.Loop));
		// All three weapons are children of the camera. Only GunMachine starts active, because
		// GunTT and RL, together with RL's particle child, are deactivated below.
		GameObject gunMachine = Make("GunMachine", new Vector3(0.3f, -0.3f, 0.5f), eye.transform);
		Animate(gunMachine, new AnimationClip("Fire", 0.1f, WrapMode.Once), new AnimationClip("Reload", 2f, WrapMode.Once));
		GameObject gunTT = Make("GunTT", new Vector3(0.3f, -0.3f, 0.5f), eye.transform);
		Animate(gunTT, new AnimationClip("TTFire", 0.25f, WrapMode.Once), new AnimationClip("TTReload", 1.5f, WrapMode.Once));
		gunTT.SetActive(false);
		GameObject rl = Make("RL", new Vector3(0.3f, -0.4f, 0.5f), eye.transform);
		// The rocket is tagged "rocket", kinematic and without gravity, so it stays in place under
		// RL until a script moves it.
		GameObject rlRocket = Make("rlRocket", new Vector3(0, 0, 0.5f), rl.transform, "rocket");
		Box(rlRocket, Vector3.one * 0.3f, Vector3.zero);
		Rigidbody rocketBody = rlRocket.AddComponent<Rigidbody>();
		rocketBody.useGravity = false;
		rocketBody.isKinematic = true;
		GameObject rlParticle = Make("rlParticle", Vector3.zero, rl.transform);
		rlParticle.SetActive(false);
		rl.SetActive(false);

		fire.SPlayerProperties = properties;
		fire.character = character;
		fire.fpcScript = control;
		fire.ismounslock = look;
		fire.guiSkin = Skin(6);
		fire.counterRL = 10;
		fire.rlRocket = rlRocket;
		// The same rocket object fills both rlRocket and rocket.
		fire.rocket = rlRocket;
		fire.prefebRLPartical = rlParticle;
		fire.gunFireFlamePos = Make("gunFireFlamePos", new Vector3(0.3f, -0.3f, 1f), eye.transform);
		fire.gunFireFlame = Prefab("gunFireFlame");
		fire.JoystickBG = Make("JoystickBG", Vector3.zero, null);
		fire.JoystickGameObj = Make("Joystick", Vector3.zero, null);
		// Joystick.Update sets isPlayerMoveActive when any touch lies in this 200 by 200 rect at
		// the screen origin.
		fire.JoystickGameObj.AddComponent<Joystick>().touchZone = new Rect(0, 0, 200, 200);
		fire.touchPad = Make("TouchPad", Vector3.zero, null);
		fire.metalEffect = Prefab("metalEffect");
		fire.concreteEffect = Prefab("concreteEffect");
		fire.woodEffect = Prefab("woodEffect");
		fire.dirtEffect = Prefab("dirtEffect");
		fire.bloodEffect = Prefab("bloodEffect");
		fire.tankeffect = Prefab("tankEffect");
		fire.prefabBuildingFire = Prefab("buildingFire");
		fire.prefabBuildingSmoke = Prefab("buildingSmoke");
		fire.ReloadSound = Sound("reload");
		fire.FireSound = Sound("machine_gun_shot");
		fire.TTFireSound = Sound("pistol_shot");
		fire.RLFireSound = Sound("rocket_launch");
		fire.metalSound = Sound("metal_hit");
		fire.enemyDie1 = Sound("enemy_die1");
		fire.enemyDie2 = Sound("enemy_die2");
		fire.explosionSound = Sound("explosion");
		fire.birdsAudio = Sound("birds");

		// PlayerProperties and PlayerFire each hold a reference to the other, and PlayerProperties
		// also holds all three weapons.
		properties.SPlayerRotation = fire;
		properties.GunTT = gunTT;
		properties.GunMachine = gunMachine;
		properties.RL = rl;

		gui.character = character;
		// With 29 styles and six names, the named ones with textures are indices 23 to 28.
		gui.myskin = Skin(29, "resume", "restart", "menu", "next", "level5_popup", "level6_popup");
		gui.music = Sound("level_music");
		gui.background = Tex("dialog_background");
		gui.pause_logo = Tex("paused_logo");
		gui.fail_logo = Tex("failed_logo");
		gui.level_logo = Tex("level_complete_logo");
		gui.level5_s = Tex("level5_start");
		gui.level5_e = Tex("level5_end");
		gui.level6_s = Tex("level6_start");
		gui.level6_e = Tex("level6_end");
		gui.jump_tex = Tex("jump");
		gui.jump_tex2 = Tex("jump_pressed");

		// The radar is centred on the player's transform. Its blipChasing texture is the one OnGUI
		// uses for MainCamera-tagged objects.
		RadarSystem radar = Make("Radar", Vector3.zero, null).AddComponent<RadarSystem>();
		radar.centerObject = player.transform;
		radar.radarBG = Tex("radar");
		radar.blip = Tex("blip");
		radar.blipChasing = Tex("blip_player");
		radar.blipSniper = Tex("blip_sniper");
		fire.radarScript = radar;

		// Seven enemies stand on the ring at yaws 30 to 210 in steps of 30. The tag picks the AI
		// branch in Enemy, and "Untagged" falls through to the Test branch.
		Enemy(fire, "RifleSoldier", "StaticEnemyRifle", 30f, bullet, flame, blood);
		Enemy(fire, "GunSoldier", "StaticEnemyGun", 60f, bullet, flame, blood);
		Enemy(fire, "Patrol", "PatrolEnemy", 90f, bullet, flame, blood);
		Enemy(fire, "Sniper", "SniperEnemy", 120f, bullet, flame, blood);
		Enemy(fire, "LyingSniper", "SniperLyingEnemy", 150f, bullet, flame, blood);
		Enemy(fire, "Tank", "TankBody", 180f, bullet, flame, blood);
		Enemy(fire, "Soldier", "Untagged", 210f, bullet, flame, blood);
		// Eight blocks stand at yaws 240 to 345 in steps of 15, each tagged with its own name.
		// They are centred at height 1.5 and 3 tall, so their bottoms rest at y 0.
		string[] surfaces = { "Dirt", "Metal", "Concrete", "Building", "wood", "Health", "metalblast", "Terrain" };
		for (int i = 0; i < surfaces.Length; i++)
			Box(Make(surfaces[i], OnRing(240f + 15f * i, 1.5f), null, surfaces[i]), new Vector3(2, 3, 2), Vector3.zero);

		// Enemy_Weapon_script finds the Player-tagged object at Start and spawns a single bullet
		// on the first Space press.
		GameObject turret = Make("Turret", new Vector3(20, 0, -20), null);
		Enemy_Weapon_script weapon = turret.AddComponent<Enemy_Weapon_script>();
		weapon.bullet_prefab = bullet;
		weapon.InitPos = Make("InitPos", new Vector3(0, 1, 0), turret.transform).transform;

		// Prison1 opens on touching a "Test"-tagged collider, which is the tag PrisonDoor has. It
		// adds health on touching "healthbox". Gril starts at x 5, so it slides until its
		// truncated x equals 12.
		if (level == 5 || level == 6)
		{
			Prison1 prison = player.AddComponent<Prison1>();
			prison.plan = Make("Prison", new Vector3(10, 0, 20), null);
			prison.gril = Make("Gril", new Vector3(5, 1, 20), null);
			Box(Make("PrisonDoor", new Vector3(0, 0.25f, 6), null, "Test"), new Vector3(2, 0.5f, 1), Vector3.zero);
			Box(Make("HealthBox", new Vector3(4, 0.25f, 0), null, "healthbox"), new Vector3(1, 0.5f, 1), Vector3.zero);
		}
	}

	/// <summary>
	/// Rotates (0, height, Ring) about y. Yaw 0 gives (0, h, 80), yaw 90 gives (80, h, 0), and yaw
	/// 30 gives about (40, h, 69.3).
	/// </summary>
	public static Vector3 OnRing(float yaw, float height)
	{
		return Quaternion.Euler(0, yaw, 0) * new Vector3(0, height, Ring);
	}

	/// <summary>
	/// The enemy is placed at height 0 on the ring and turned to face the ring's centre, which is
	/// the player's start in x and z.
	/// </summary>
	static void Enemy(PlayerFire fire, string name, string tag, float yaw, GameObject bullet, GameObject flame, Texture2D blood)
	{
		GameObject player = fire.gameObject;
		GameObject enemy = Make(name, OnRing(yaw, 0f), null, tag);
		enemy.transform.rotation = Quaternion.LookRotation(-enemy.transform.position);
		// Tanks get a 3 by 3 by 4 box and others a 1 by 1.8 by 1 box. Both are lifted by half
		// their height so they stand on the ground.
		Vector3 size = tag == "TankBody" ? new Vector3(3, 3, 4) : new Vector3(1, 1.8f, 1);
		Box(enemy, size, new Vector3(0, size.y / 2, 0));
		// Only the "Untagged" enemy, which gets the Test script, has a kinematic body.
		enemy.AddComponent<Rigidbody>().isKinematic = tag == "Untagged";
		enemy.AddComponent<AudioSource>();
		// In the animated branches other than Test, the model child holds the Animation. KillEnemy
		// finds it with GetComponentInChildren from the hit collider. The muzzle transform serves
		// as both bulletPosition and flamePos.
		Transform model = Make("model", Vector3.zero, enemy.transform).transform;
		Make("targeraim", new Vector3(0, 1.5f, 0), enemy.transform);
		Transform muzzle = Make("bulletPosition", new Vector3(0, 1.2f, 0.8f), enemy.transform).transform;
		// The dying clips use ClampForever, so they hold their last frame. Their names must match
		// the ones KillEnemy plays.
		AnimationClip walk = new AnimationClip("walk", 1f, WrapMode.Loop), run = new AnimationClip("run", 1f, WrapMode.Loop),
			idle = new AnimationClip("idle", 1f, WrapMode.Loop), pointing = new AnimationClip("pointing", 1f, WrapMode.Loop),
			fireReady = new AnimationClip("fireReady", 1f, WrapMode.Loop), fireSitting = new AnimationClip("fireSitting", 0.5f, WrapMode.Once),
			attack = new AnimationClip("attack", 0.5f, WrapMode.Once), sitFiring = new AnimationClip("sit_firing", 0.5f, WrapMode.Once),
			onBack = new AnimationClip("Daying_on_back", 1.5f, WrapMode.ClampForever), onBelt = new AnimationClip("Daying_on_belt", 1.5f, WrapMode.ClampForever);
		AudioClip hit = Sound("player_hit");
		// Both static tags share StaticEnemyAI1. KillEnemy plays the back clip for rifle hits and
		// the belt clip for gun hits.
		if (tag == "StaticEnemyRifle" || tag == "StaticEnemyGun")
		{
			Animate(model.gameObject, idle, pointing, fireSitting, onBack, onBelt);
			StaticEnemyAI1 ai = enemy.AddComponent<StaticEnemyAI1>();
			ai.model = model; ai.bullet = bullet.transform; ai.bulletPosition = muzzle; ai.flame = flame; ai.flamePos = muzzle;
			ai.bloodTexture = blood; ai.playerHit1 = hit; ai.idleAnim = idle; ai.pointingGunAnim = pointing;
			ai.fireSittingAnim = fireSitting; ai.dyingonBackAnim = onBack; ai.dyingOnBeltAnim = onBelt;
		}
		else if (tag == "PatrolEnemy")
		{
			Animate(model.gameObject, run, fireSitting, onBack, onBelt);
			petrolbehvoiur ai = enemy.AddComponent<petrolbehvoiur>();
			ai.model = model; ai.bullet = bullet.transform; ai.bulletPosition = muzzle; ai.flame = flame; ai.flamePos = muzzle;
			ai.bloodTexture = blood; ai.playerHit1 = hit; ai.runAnim = run; ai.fireSittingAnim = fireSitting;
			ai.dyingonBackAnim = onBack; ai.dyingOnBeltAnim = onBelt;
		}
		else if (tag == "SniperEnemy" || tag == "SniperLyingEnemy")
		{
			Animate(model.gameObject, idle, pointing, fireReady, attack, onBack, onBelt);
			SniperEnemyAI ai = enemy.AddComponent<SniperEnemyAI>();
			ai.model = model; ai.bullet = bullet.transform; ai.bulletPosition = muzzle; ai.flame = flame; ai.flamePos = muzzle;
			ai.playerHit1 = hit; ai.zombieAttack1 = Sound("sniper_attack1"); ai.zombieAttack2 = Sound("sniper_attack2");
			ai.idleAnim = idle; ai.pointingGunAnim = pointing; ai.fireReadyAnim = fireReady; ai.attackAnim = attack;
			ai.dyingOnBackAnim = onBack; ai.dyingOnBeltAnim = onBelt;
			// Lookout is created in the enemy's local space 10 units behind it, on the side away
			// from the ring's centre.
			ai.playerForDist = player.transform; ai.sniperOutRange = 15;
			ai.enemyForDist = Make("lookout", new Vector3(0, 0, -10), enemy.transform).transform;
		}
		else if (tag == "TankBody")
		{
			// The tank gets an Animator instead of an Animation. Session.Describe reports its
			// "Destroy" bool.
			model.gameObject.AddComponent<Animator>();
			TankEnemies ai = enemy.AddComponent<TankEnemies>();
			ai.model = model; ai.bullet = bullet.transform; ai.bulletPosition = muzzle; ai.flame = flame; ai.flamePos = muzzle;
			ai.bloodTexture = blood; ai.playerHit1 = hit;
			enemy.AddComponent<tankcollision>();
		}
		else
		{
			// For Test the clips go on the enemy itself rather than on a model child. Its bullet
			// is the flame prefab.
			Animate(enemy, sitFiring, idle, walk);
			Test ai = enemy.AddComponent<Test>();
			ai.player = player;
			ai.bullet = flame;
			ai.bulletPosition = muzzle;
			ai.bloodTexture = blood;
			ai.fire_sound = Sound("soldier_shot");
			ai.sit_firing = sitFiring;
			ai.idle = idle;
			ai.walk = walk;
			ai.maxDistance = 20;
		}
	}
}
