/*
 * Handles the player's weapon firing from a touch fire button drawn with the legacy GUI. OnGUI
 * draws the crosshair and calls DrawGamePlayGUI, which checks each touch against the button area
 * and starts the CameraJerk coroutine for the selected weapon. CameraJerk plays the animation and
 * sound, counts down the magazine, calls ReloadWeapon when it empties, and calls checkHit.
 * checkHit casts a ray from the screen centre and reacts to the tag of whatever it hits. The
 * weapon choice and the gun objects come from the PlayerProperties component, so SPlayerProperties
 * must be assigned before Start runs.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
[RequireComponent(typeof(CharacterController))]
public partial class PlayerFire : MonoBehaviour
{
	public GameObject prefebFireEffect;

	public GameObject prefebMetal;

	public GameObject prefebWood;

	public GameObject prefebTerrain;

	public GameObject rlRocket;

	public GameObject prefebRLPartical;

	public GameObject gunFireFlamePos;

	public GameObject gunFireFlame;

	private GameObject prefebRL;

	public GameObject JoystickBG;

	public GameObject JoystickGameObj;

	public GameObject touchPad;

	public GameObject metalEffect;

	public GameObject concreteEffect;

	public GameObject woodEffect;

	public GameObject dirtEffect;

	public GameObject bloodEffect;

	public GameObject prefabBuildingFire;

	public GameObject prefabBuildingSmoke;

	public GameObject wall1Effect;

	public GameObject tankeffect;

	public GameObject rocket;

	private Vector2 touchDeltaPosition;

	public object y;

	public object x;

	public float speed = 0.8f;

	public int enemyPower = 2;

	public int playerGunBurst = 30;

	public int DplayerGunBurst = 8;

	public int rlGunBurst = 3;

	public int timeReload;

	public int DtimeReload;

	public int DFireTime;

	public int countReload = 90;

	public int counterRL;

	public RaycastHit hit;

	[NonSerialized]
	public static float rotationSpeed = 130f;

	[NonSerialized]
	public static bool crosshire = true;

	[NonSerialized]
	public static bool isSnipper;

	public bool isRL;

	public bool isReloadSec;

	public bool isReloadDef;

	public bool isReloadRL;

	[NonSerialized]
	public static bool isRocketFire;

	public bool istexFire = true;

	public Texture snipper;

	public GUIText uiText;

	public PlayerProperties SPlayerProperties;

	public AudioClip ReloadSound;

	public AudioClip FireSound;

	public AudioClip TTFireSound;

	public AudioClip RLFireSound;

	public AudioClip woodSound;

	public AudioClip metalSound;

	public AudioClip concreteSound;

	public AudioClip enemyDie1;

	public AudioClip enemyDie2;

	public AudioClip buttonClick;

	public AudioClip birdsAudio;

	public AudioClip crowAudio;

	public AudioClip windCrossing;

	public AudioClip explosionSound;

	public AudioClip playerBreathe;

	public AnimationClip aniFire;

	public AnimationClip aniReload;

	public AnimationClip aniGetHit;

	public AnimationClip hit1;

	public AnimationClip hit2;

	private float SW;

	private float SH;

	public GUISkin guiSkin;

	private Texture texPause;

	private Texture texFire;

	private Texture texFire_press;

	private Texture texSnipper;

	private Texture texRL;

	private Texture texDifGun;

	private Texture targetPointer;

	private Texture texDReload;

	private Texture clockBG;

	private Texture clockFG;

	private Texture texResume;

	private Texture texRestart;

	private Texture texMenu;

	private Texture texBG;

	private Texture checkpointClear;

	private Texture texZombie;

	private Texture texSecGun;

	private Texture pause;

	public GameObject cameraPos;

	public Vector3 cameraVec;

	public int WEAPON_TT = 1;

	public int WEAPON_GUN = 2;

	public int WEAPON_RL = 3;

	public int SelWeapon = 2;

	private Rect rectFire;

	public CharacterController character;

	public FirstPersonControl fpcScript;

	public RadarSystem radarScript;

	public bool isPlayBirdsAudio;

	public bool isPlayCrowAudio;

	public bool isPlayWindCrossingAudio;

	public bool isbreathe;

	public MouseLook ismounslock;

	public void Start()
	{
		// Each of these handlers reschedules itself, so the birds flag is raised 1 s after start
		// and then every 15 s, crows every 20 s, and wind every 9 s.
		Invoke("ForBirdsAudio", 1f);
		Invoke("ForCrowAudio", 20f);
		Invoke("ForWindCrossingAudio", 9f);
		SW = Screen.width;
		SH = Screen.height;
		SelWeapon = WEAPON_GUN;
		// Touch positions are measured from the bottom-left corner, so this rectangle sits 0.1·SH
		// above the bottom edge. On a 1600×1000 screen it spans x 1363–1579 and y 100–316, which
		// is the same area where the button is drawn at GUI y 700–916, measured from the top.
		rectFire = new Rect(SW - SH * 0.237f, SH - SH * 0.9f, SH * 0.216f, SH * 0.216f);
		// Must run before any firing, because it sets SelWeapon from the saved choice and
		// overrides the WEAPON_GUN default set just above.
		SPlayerProperties.loadPlayerProperties();
		loadResources();
		// OnGUI resets style 2 on every call, so the width-based size set here lasts only until
		// the first GUI pass.
		guiSkin.customStyles[0].fontSize = (int)(SH * 0.035f);
		guiSkin.customStyles[1].fontSize = (int)(SH * 0.055f);
		guiSkin.customStyles[2].fontSize = (int)(SW * 0.05f);
	}

	public void loadResources()
	{
		// Only these nine textures are loaded, and Resources.Load gives null when no asset has
		// that name.
		texPause = (Texture)Resources.Load("texPause", typeof(Texture));
		texFire = (Texture)Resources.Load("texFire", typeof(Texture));
		texFire_press = (Texture)Resources.Load("texFire_f", typeof(Texture));
		targetPointer = (Texture)Resources.Load("targetPointer", typeof(Texture));
		texResume = (Texture)Resources.Load("texResume", typeof(Texture));
		texRestart = (Texture)Resources.Load("texRestart", typeof(Texture));
		texMenu = (Texture)Resources.Load("texMenu", typeof(Texture));
		texBG = (Texture)Resources.Load("texBG", typeof(Texture));
		pause = (Texture)Resources.Load("paused", typeof(Texture));
	}

	public void Update()
	{
		// Health starts at 1000, so this fires once health falls below half.
		if (!(PlayerProperties.playerHealth >= 500f))
		{
			isbreathe = true;
		}
		if (!SPlayerProperties.GunTT.animation.isPlaying && SelWeapon == WEAPON_TT)
		{
			float y = character.transform.position.y;
			Vector3 position = character.transform.position;
			position.y = y;
			character.transform.position = position;
		}
	}

	public void OnGUI()
	{
		// OnGUI runs once per GUI event, so the touch handling and firing in DrawGamePlayGUI can
		// run more than once in a single frame.
		GUI.skin = guiSkin;
		guiSkin.customStyles[2].fontSize = Screen.width / 40;
		guiSkin.customStyles[3].fontSize = Screen.width / 10;
		guiSkin.customStyles[4].fontSize = Screen.width / 50;
		guiSkin.customStyles[5].fontSize = Screen.width / 40;
		if (crosshire)
		{
			// The texture is drawn at half size, with the offset taken from the full size. A
			// 128-pixel pointer is drawn 64 wide with its left edge at SW/2 − 34.6.
			GUI.DrawTexture(new Rect(SW / 2f - targetPointer.width / 3.7f, SH / 2f - targetPointer.height / 3.4f, targetPointer.width / 2, targetPointer.height / 2), targetPointer);
		}
		DrawGamePlayGUI();
	}

	public void DrawPauseDialog()
	{
	}

	public void DrawGamePlayGUI()
	{
		// While gameGUI.stopescene is true, nothing here runs, so neither the controls nor the
		// fire button are re-enabled or drawn.
		if (!gameGUI.stopescene)
		{
			fpcScript.enabled = true;
			radarScript.enabled = true;
			JoystickBG.SetActive(true);
			JoystickGameObj.SetActive(true);
			touchPad.SetActive(true);
			for (int i = 0; i < Input.touchCount; i++)
			{
				// A touch outside the button only resets the pressed flag. Each touch inside it
				// fires once.
				if (!rectFire.Contains(Input.GetTouch(i).position) || Input.touchCount <= 0)
				{
					istexFire = true;
					continue;
				}
				GameObject obj = (GameObject)UnityEngine.Object.Instantiate(gunFireFlame, gunFireFlamePos.transform.position, gunFireFlamePos.transform.rotation);
				// The tiny delay removes the muzzle flash at the first chance, so it shows for
				// about one frame.
				UnityEngine.Object.Destroy(obj, 7E-06f);
				istexFire = false;
				// The TT's "TTFire" and "TTReload" animations pace its shots: no new shot starts
				// while either is still playing.
				if (SelWeapon == WEAPON_TT && DtimeReload >= 0 && DplayerGunBurst > 0 && !SPlayerProperties.GunTT.animation.isPlaying)
				{
					base.gameObject.layer = 1;
					// The layer ends on Ignore Raycast before CameraJerk runs checkHit.
					// Physics.Raycast skips that layer by default, so the ray passes through the
					// player's own collider.
					base.gameObject.layer = LayerMask.NameToLayer("Ignore Raycast");
					StartCoroutine(CameraJerk());
				}
				// timeReload holds a whole second (see ReloadWeapon), and the gun also waits for
				// its "Fire" animation to finish. That animation's length sets the fire rate.
				if (SelWeapon == WEAPON_GUN && UnityEngine.Time.time > timeReload && countReload >= 0 && playerGunBurst > 0 && !SPlayerProperties.GunMachine.animation.isPlaying)
				{
					base.gameObject.layer = 1;
					base.gameObject.layer = LayerMask.NameToLayer("Ignore Raycast");
					StartCoroutine(CameraJerk());
				}
				if (SelWeapon == WEAPON_RL)
				{
					// With no rockets left, the press only pushes the cooldown forward and fires
					// nothing.
					if (counterRL <= 0)
					{
						if (UnityEngine.Time.time > DFireTime)
						{
							DFireTime = (int)(UnityEngine.Time.time + 1f);
						}
					}
					else if (UnityEngine.Time.time > DFireTime)
					{
						// The cast to int truncates. At time 10.6 the next rocket is allowed once
						// the time passes 11, so the gap is 0.4–1 s, not a full second.
						DFireTime = (int)(UnityEngine.Time.time + 1f);
						StartCoroutine(CameraJerk());
					}
				}
				if (!istexFire)
				{
					istexFire = true;
					// Drawn 5 px up and left and 20·SH/1000 larger, so the pressed button covers
					// the idle one.
					GUI.DrawTexture(new Rect(SW - SH * 0.237f - 5f, SH * 0.7f - 5f, SH * 0.236f, SH * 0.236f), texFire_press);
				}
				else
				{
					GUI.DrawTexture(new Rect(SW - SH * 0.237f, SH * 0.7f, SH * 0.216f, SH * 0.216f), texFire);
				}
			}
			if (!istexFire)
			{
				istexFire = true;
				GUI.DrawTexture(new Rect(SW - SH * 0.237f - 5f, SH * 0.7f - 5f, SH * 0.236f, SH * 0.236f), texFire_press);
			}
			else
			{
				GUI.DrawTexture(new Rect(SW - SH * 0.237f, SH * 0.7f, SH * 0.216f, SH * 0.216f), texFire);
			}
		}
	}

	/// <summary>
	/// Runs without pausing up to the launcher's WaitForSeconds, so the gun and TT shots, including
	/// checkHit, happen in the same call as StartCoroutine.
	/// </summary>
	public IEnumerator CameraJerk()
	{
		if (SelWeapon == WEAPON_GUN)
		{
			SPlayerProperties.GunMachine.animation.Play("Fire");
			if (playerGunBurst > 0)
			{
				AudioSource.PlayClipAtPoint(FireSound, transform.position);
				playerGunBurst--;
				checkHit();
			}
			// Reloads the gun as soon as the 30-round magazine is used up, provided countReload is
			// above zero.
			if (UnityEngine.Time.time > timeReload && playerGunBurst <= 0 && countReload > 0)
			{
				ReloadWeapon();
			}
		}
		if (SelWeapon == WEAPON_TT)
		{
			DFireTime = (int)(UnityEngine.Time.time + 0.5f);
			if (DplayerGunBurst > 0)
			{
				SPlayerProperties.GunTT.animation.Play("TTFire");
				AudioSource.PlayClipAtPoint(TTFireSound, transform.position);
				checkHit();
				DplayerGunBurst--;
				// Reloads after the 8th shot, refilling DplayerGunBurst to 8.
				if (DplayerGunBurst <= 0)
				{
					ReloadWeapon();
				}
			}
			base.gameObject.layer = 2;
			// Puts the player back on the Default layer after a TT shot.
			base.gameObject.layer = LayerMask.NameToLayer("Default");
		}
		if (SelWeapon == WEAPON_RL)
		{
			rocket.rigidbody.isKinematic = false;
			counterRL--;
			AudioSource.PlayClipAtPoint(RLFireSound, transform.position);
			prefebRLPartical.gameObject.SetActive(true);
			// The spawned rocket only shows the shot. The hit itself comes from the instant ray in
			// checkHit below.
			prefebRL = (GameObject)UnityEngine.Object.Instantiate(rlRocket, rlRocket.transform.position, rlRocket.transform.rotation);
			// The force is in the player's local space: mostly forward (5000), with a slight pull
			// left (−75) and up (75).
			prefebRL.rigidbody.AddForce(transform.TransformDirection(new Vector3(-75f, 75f, 5000f)));
			if (rlGunBurst > 0)
			{
				checkHit();
				MonoBehaviour.print("true");
				rlGunBurst--;
			}
			// The launcher starts with 3 rockets per load, but ReloadWeapon refills only 1. After
			// the first three shots, every rocket triggers a reload.
			if (rlGunBurst <= 0)
			{
				rlRocket.gameObject.SetActive(false);
				ReloadWeapon();
				rocket.rigidbody.isKinematic = true;
				// Pauses this coroutine for one second. The rocket model on the launcher then
				// reappears, unless counterRL has reached zero, in which case the next check hides
				// it again.
				yield return new WaitForSeconds(1f);
				rlRocket.gameObject.SetActive(true);
			}
			if (counterRL == 0)
			{
				rlRocket.gameObject.SetActive(false);
			}
		}
	}

	public void changeWeapon()
	{
		// Hides all three weapons first, so at most the selected one is shown afterwards.
		SPlayerProperties.GunTT.SetActive(false);
		SPlayerProperties.GunMachine.SetActive(false);
		SPlayerProperties.RL.SetActive(false);
		isRL = false;
		if (SelWeapon == WEAPON_RL)
		{
			isRL = true;
			SPlayerProperties.RL.SetActive(true);
		}
		// While the gun's reload time has not passed, neither the TT nor the gun is shown.
		if (SelWeapon == WEAPON_TT && UnityEngine.Time.time > timeReload)
		{
			// Saved value 2 is the one loadPlayerProperties reads back as the TT.
			PlayerPrefs.SetInt("SelectedGun", 2);
			PlayerPrefs.Save();
			SPlayerProperties.GunTT.SetActive(true);
		}
		if (SelWeapon == WEAPON_GUN && UnityEngine.Time.time > timeReload)
		{
			SPlayerProperties.GunMachine.SetActive(true);
		}
	}

	public void ReloadWeapon()
	{
		if (SelWeapon == WEAPON_GUN)
		{
			// The sound plays only when the "SoundOn" pref is exactly the string "True".
			if (PlayerPrefs.GetString("SoundOn") == "True")
			{
				AudioSource.PlayClipAtPoint(ReloadSound, transform.position);
			}
			SPlayerProperties.GunMachine.animation.Play("Reload");
			// Truncated to whole seconds. Starting a reload at 10.6 sets 14, so the gun stays
			// blocked for 3.4 s.
			timeReload = (int)(UnityEngine.Time.time + 4f);
			isReloadSec = true;
			playerGunBurst = 30;
		}
		if (SelWeapon == WEAPON_TT)
		{
			SPlayerProperties.GunTT.animation.Play("TTReload");
			DplayerGunBurst = 8;
		}
		if (SelWeapon == WEAPON_RL)
		{
			prefebRLPartical.gameObject.SetActive(false);
			rlGunBurst = 1;
		}
	}

	public void checkHit()
	{
		// Casts from the viewport centre, so hits land where the crosshair sits.
		Ray ray = Camera.main.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0f));
		if (!Physics.Raycast(ray, out hit))
		{
			return;
		}
		if (SelWeapon == WEAPON_TT || SelWeapon == WEAPON_GUN)
		{
			Debug.DrawLine(transform.position, hit.point, Color.red);
			string tag = hit.collider.tag;
			// Tests run in order and the first matching tag wins. Each branch returns, so a hit
			// triggers only one effect.
			if (tag == "StaticEnemyRifle")
			{
				HitStaticEnemyRifle();
				return;
			}
			if (tag == "StaticEnemyGun")
			{
				HitStaticEnemyGun();
				return;
			}
			// Patrol enemies are handled by the same routine as rifle enemies.
			if (tag == "PatrolEnemy")
			{
				HitStaticEnemyRifle();
				return;
			}
			if (tag == "SniperLyingEnemy")
			{
				HitSniperLyingEnemy();
				return;
			}
			if (tag == "SniperEnemy")
			{
				HitSniperEnemy();
				return;
			}
			if (tag == "Terrain")
			{
				GameObject obj = (GameObject)UnityEngine.Object.Instantiate(dirtEffect, hit.point, base.transform.rotation);
				UnityEngine.Object.Destroy(obj, 0.7f);
				return;
			}
			if (tag == "Metal")
			{
				GameObject obj = (GameObject)UnityEngine.Object.Instantiate(metalEffect, hit.point, base.transform.rotation);
				UnityEngine.Object.Destroy(obj, 1f);
				AudioSource.PlayClipAtPoint(metalSound, transform.position);
				return;
			}
			if (tag == "metalblast")
			{
				GameObject obj = (GameObject)UnityEngine.Object.Instantiate(metalEffect, hit.point, base.transform.rotation);
				UnityEngine.Object.Destroy(obj, 1f);
				AudioSource.PlayClipAtPoint(metalSound, transform.position);
				return;
			}
			if (tag == "TankBody")
			{
				GameObject obj = (GameObject)UnityEngine.Object.Instantiate(metalEffect, hit.point, base.transform.rotation);
				UnityEngine.Object.Destroy(obj, 1f);
				AudioSource.PlayClipAtPoint(metalSound, transform.position);
				return;
			}
			if (tag == "Concrete")
			{
				GameObject obj = (GameObject)UnityEngine.Object.Instantiate(concreteEffect, hit.point, base.transform.rotation);
				UnityEngine.Object.Destroy(obj, 2f);
				return;
			}
			if (tag == "wood")
			{
				GameObject obj = (GameObject)UnityEngine.Object.Instantiate(woodEffect, hit.point, base.transform.rotation);
				UnityEngine.Object.Destroy(obj, 2f);
				return;
			}
			if (tag == "Building")
			{
				GameObject obj = (GameObject)UnityEngine.Object.Instantiate(concreteEffect, hit.point, base.transform.rotation);
				UnityEngine.Object.Destroy(obj, 0.7f);
				return;
			}
			if (tag == "Dirt")
			{
				GameObject obj = (GameObject)UnityEngine.Object.Instantiate(dirtEffect, hit.point, base.transform.rotation);
				UnityEngine.Object.Destroy(obj, 1f);
				return;
			}
			if (tag == "Health")
			{
				// Shooting a health pickup sets health just below 1000 and hides the pickup.
				PlayerProperties.playerHealth = 999.9999f;
				hit.collider.gameObject.SetActive(false);
				return;
			}
		}
		if (SelWeapon == WEAPON_RL)
		{
			Debug.DrawLine(transform.position, hit.point, Color.red);
			string tag = hit.collider.tag;
			// The launcher has no effect on wall1 and wall2.
			if (tag == "wall1")
			{
				return;
			}
			if (tag == "wall2")
			{
				return;
			}
			if (tag == "wall3")
			{
				GameObject obj = (GameObject)UnityEngine.Object.Instantiate(concreteEffect, hit.point, base.transform.rotation);
				UnityEngine.Object.Destroy(obj, 0.7f);
				return;
			}
			if (tag == "Concrete")
			{
				GameObject obj = (GameObject)UnityEngine.Object.Instantiate(concreteEffect, hit.point, base.transform.rotation);
				UnityEngine.Object.Destroy(obj, 0.7f);
				return;
			}
			if (tag == "metalblast")
			{
				GameObject obj = (GameObject)UnityEngine.Object.Instantiate(tankeffect, hit.point, base.transform.rotation);
				UnityEngine.Object.Destroy(obj, 5f);
				// Both metalblast and TankBody objects are removed 5 s after the hit, but only a
				// tank body adds to the score.
				UnityEngine.Object.Destroy(hit.collider.gameObject, 5f);
				return;
			}
			if (tag == "TankBody")
			{
				GameObject obj = (GameObject)UnityEngine.Object.Instantiate(tankeffect, hit.point, base.transform.rotation);
				UnityEngine.Object.Destroy(obj, 5f);
				UnityEngine.Object.Destroy(hit.collider.gameObject, 5f);
				gameGUI.currentTankscore++;
				return;
			}
			if (tag == "Terrain")
			{
				GameObject obj = (GameObject)UnityEngine.Object.Instantiate(dirtEffect, hit.point, base.transform.rotation);
				UnityEngine.Object.Destroy(obj, 1f);
				// A ground hit hides the rocket on the launcher.
				rlRocket.gameObject.SetActive(false);
				return;
			}
		}
	}

	public void BuildingFire()
	{
		// Uses the collider stored in hit by checkHit, so a raycast must have hit something first.
		UnityEngine.Object.Instantiate(prefabBuildingSmoke, hit.collider.transform.position, hit.collider.transform.rotation);
		UnityEngine.Object.Instantiate(prefabBuildingFire, hit.collider.transform.position, hit.collider.transform.rotation);
	}

	public void ForBirdsAudio()
	{
		isPlayBirdsAudio = true;
		Invoke("ForBirdsAudio", 15f);
	}

	public void ForCrowAudio()
	{
		isPlayCrowAudio = true;
		Invoke("ForCrowAudio", 20f);
	}

	public void ForWindCrossingAudio()
	{
		isPlayWindCrossingAudio = true;
		Invoke("ForWindCrossingAudio", 9f);
	}

	public void GameEndWrongly()
	{
		PlayerProperties.playerHealth = 0f;
	}

	public AudioSource PlayAudioClip(AudioClip clip, Vector3 position, float volume, float distance)
	{
		// Creates a temporary object with its own AudioSource, which is destroyed once the clip
		// has finished.
		GameObject obj = new GameObject("One shot audio");
		obj.transform.position = position;
		AudioSource audioSource = (AudioSource)obj.AddComponent(typeof(AudioSource));
		audioSource.clip = clip;
		audioSource.volume = volume;
		audioSource.minDistance = distance;
		audioSource.Play();
		// Also plays the clip on this object's own AudioSource at double volume, so the sound is
		// heard twice.
		audio.PlayOneShot(clip, 2f);
		UnityEngine.Object.Destroy(obj, clip.length);
		return audioSource;
	}

	public void Main()
	{
	}
}
