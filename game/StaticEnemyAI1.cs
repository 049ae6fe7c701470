/*
 * Runs an enemy that acts only while the player is within 30 units and gameGUI.stopescene is
 * false. Each frame in range, Update schedules Attack and calls checkhit, which casts a ray from
 * the centre of the main camera. A hit on one of the enemy tags calls Attack; any other hit
 * cancels a pending Attack and shows the pointing pose. Attack turns toward the player and
 * raycasts toward them. When that ray reaches the Player or MainCamera, Attack fires through
 * BulletFire, lowers the static PlayerProperties.playerHealth and turns on the blood overlay that
 * OnGUI draws. Once a death animation plays, ismoving goes false, and Attack and BulletFire do
 * nothing from then on.
 */
using UnityEngine;

//this script is for static enemies


[System.Serializable]
public class StaticEnemyAI1 : MonoBehaviour 
{
	public AnimationClip walkAnim;
	public AnimationClip runAnim;
	public AnimationClip pointingGunAnim;
	public AnimationClip fireStandingAnim;
	public AnimationClip fireWalkingAnim;
	public AnimationClip fireRunningAnim;
	public AnimationClip fireSittingAnim;
	public AnimationClip fromStandToSquatAnim;
	public AnimationClip fromSquatToStandAnim;
	public AnimationClip dyingonBackAnim;
	public AnimationClip dyingOnBeltAnim;
	public AnimationClip idleAnim;
	public AnimationClip attackAnim;
	public GameObject damageGO;
	public GameObject  prefebRLParticalenemy;
	public GameObject  rlRocketenemy;
	GameObject  prefebRL;
	public Transform bullet;
	public Transform bulletPosition;
	
	public AudioClip enemyAudio;
	
	float nextFire;
	float fireRate = 0.2f;
	float bulletSpeed = 5.0f;
	int fireResumeTime;
	int countBullets = 0;
	bool isMachineFire = false;
	
	public AudioClip  zombieFootStep;

	public AudioClip  zombieAttack1;

	public AudioClip  zombieAttack2;

	public AudioClip  playerHit1;

	public AudioClip  playerHit2;

	public AudioClip  enemyDie1;

	public AudioClip  enemyDie2;
	
	public Transform player;
	public Transform model;
	Transform _me;
	
	public Transform enemyForDist;
	public Transform playerForDist;
	public Transform checkHitByEnemy;
	public Transform flamePos;
	float tempspeed;
	public float localSpeed = 5.0f;
	
	public float attackDist = 5;
	float time;
	float alpha;
	
	bool isZombieHit ;
	bool isZombieRun ;
	
	[System.NonSerializedAttribute]public static bool isZombieHitPlayer ;
	public bool isDrawBloodTexture;
	/// <summary>
	/// Cleared when a death animation is seen; nothing here sets it back to true.
	/// </summary>
	bool ismoving=true;
	
	public Texture bloodTexture;
	
	public int enemyActivationDistance =40;
	
	public GameObject flame;
	public PlayerProperties PlayerPropertiesVar;
	/// <summary>
	/// Player distance truncated to an int in Update: 29.9 becomes 29 and is in range, 30.2 becomes
	/// 30 and is not.
	/// </summary>
	public int Distanc = 0;






    public virtual void Start() 
    {
		// Gravity stays off until the player first comes within range.
		gameObject.rigidbody.useGravity= false;
		player = GameObject.Find ("Player").transform;
		tempspeed = localSpeed;

	}
	
	public virtual void Update ()
	{
		Distanc = (int)Vector3.Distance(player.position,transform.position) ;
		if(!gameGUI.stopescene && Distanc < 30) checkhit();

		if(!gameGUI.stopescene)
		{
			if(Distanc < 30)
			{
				// Attack is scheduled every frame in range, and checkhit may also call it
				// directly, so Attack can run more than once per frame.
				Invoke("Attack",0);
				gameObject.rigidbody.useGravity= true;
			}
			else
			{
				// Leaving range cancels a pending Attack and stops the self-repeating Spark loop.
				CancelInvoke("Attack");
				CancelInvoke("Spark");
			}
		}

		// Any death animation stops rotation, clears the overlay, blocks further attacks and ends
		// the flame loop.
		if((model.animation.IsPlaying(dyingonBackAnim.name))|| model.animation.IsPlaying(dyingOnBeltAnim.name))
		{
			rigidbody.constraints = RigidbodyConstraints.FreezeRotation;
			isDrawBloodTexture=false;
			ismoving =false;
			CancelInvoke("Spark");
		}
	}//update end

	public virtual void checkhit()
	{
		// Viewport point (0.5, 0.5) is the centre of the screen, so this tests whatever the player
		// is aiming at.
		Ray ray = Camera.main.ViewportPointToRay(new Vector3(0.5F, 0.5F, 0));
		RaycastHit hit = new RaycastHit();
		if (Physics.Raycast(ray,out hit))
		{
			string tagHit = hit.collider.tag ;
			// Any of these five tags leads to Attack. Every other hit takes the else branch. If
			// the ray hits nothing, no branch runs.
			if(tagHit == "StaticEnemyRifle")
			{
				
				Attack();
				print ("static enemy");
				
			}
			else if(tagHit == "StaticEnemyGun")
			{
				Attack();
				
			}
			else if(tagHit == "PatrolEnemy")
			{
				
				Attack();
				
			}
			else if(tagHit == "SniperLyingEnemy")
			{
				
				Attack();
				print("sniper enemy");
				
			}
			else if(tagHit == "SniperEnemy")
			{
				
				Attack();				
			}
			else
			{
				CancelInvoke("Attack");
				model.animation.Play(pointingGunAnim.name);
				isDrawBloodTexture=false;
			}
		}
	}
	
	public virtual void OnGUI()
	{
		
		if(isDrawBloodTexture)
		{
			// Stretches the overlay over the whole screen for as long as the flag stays set.
			GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), bloodTexture);
		}
	}

	public virtual void Attack()
	{
		if(!ismoving) return;
		print ("attackk");
		
		model.rotation = Quaternion.Slerp(model.rotation, Quaternion.LookRotation(player.position - model.position), Time.deltaTime * 9);
		model.eulerAngles = new Vector3(0, model.eulerAngles.y, 0);
		
		
		//bullet firing
		
		Vector3 direction = new Vector3();
		
		// Before fireResumeTime, direction is left as the zero vector, so the ray below has no aim
		// at the player.
		if(Time.time > fireResumeTime)
		{
			direction = player.position - transform.position;
		}
		
		RaycastHit hit = new RaycastHit();
		// Starts the ray 0.16 units above this object's origin. The player only counts as hit if
		// the nearest collider along the ray carries the Player or MainCamera tag.
		if (Physics.Raycast(transform.position+new Vector3(0,0.16f,0), direction, out hit))
		{
			print("raycast "+gameObject.name);
			Debug.DrawLine (transform.position+new Vector3(0,0.16f,0), hit.point, Color.red);
			if(hit.collider.tag == "Player"||hit.collider.tag == "MainCamera")
			{
				print("hellooo");
				//Attack Invoke
				Invoke("BulletFire", 0);
				
				//fire spark invoke
				if(!IsInvoking("Spark")) Invoke("Spark", 0.5f);
				
				model.animation.Play(fireSittingAnim.name);
				
				isZombieRun = false;
				
				Vector3 point = hit.point - transform.position;
				Vector3 reflected = Vector3.Reflect(point, hit.normal);
				
				Debug.DrawLine(transform.position, hit.point, Color.red);
				Debug.DrawRay(hit.point, reflected, Color.green);
				
				// Health drops by 0.4 only on calls made after nextFire, which BulletFire moves
				// 0.2 s ahead with each shot.
				if(Time.time > nextFire) PlayerProperties.playerHealth = PlayerProperties.playerHealth - 0.4f;
				isDrawBloodTexture = true;
				
			}
			else
			{
				print ("else");
				isDrawBloodTexture=false;
				model.animation.Play(pointingGunAnim.name);
			}
		}
		
	}
	
	public virtual void PlayerHit()
	{
		audio.PlayOneShot(playerHit1, 2);
	}
	
	public virtual void ForDrawingBloodTexture()
	{
		isDrawBloodTexture = false;
	}

    public virtual void Spark()
    {



        // Clone the explosion prefab so we can modify it.
        GameObject puff = (GameObject)Instantiate(flame, flamePos.transform.position, flamePos.transform.rotation);

        Destroy(puff, 1f);


        Invoke("Spark", 25);
    }
	
	// Play a one shot clip at a position
	// This function creates a temporary game object with an
	// audio source component. It is useful when you want explosions
	// to keep on playing even after the original object has been
	// deleted ( long explosion sound with debris scattering the scene )
	public virtual AudioSource PlayAudioClip(AudioClip clip, Vector3 position, float volume)
	{		
		GameObject go = new GameObject("One shot audio");
		go.transform.position = position;
		AudioSource source = (AudioSource)go.AddComponent(typeof(AudioSource));
		source.clip = clip;
		source.volume = volume;
		source.minDistance = 20;
		source.Play();
		
		audio.PlayOneShot(clip,2);
		
		// The temporary object lives exactly as long as the clip.
		Destroy(go, clip.length);
		
		return source;
	}
	
	public virtual void BulletFire()
	{
		
		if(ismoving)
		{
			if(Time.time > nextFire)
			{
				Invoke("PlayerHit",0);
				isMachineFire = true;
				
				
				// Aims 1.2 units below the player's position; only the spawn rotation is set here,
				// and no velocity.
				var target = player.position + Vector3.up*-1.2f;
				Quaternion rot =  Quaternion.LookRotation(target - transform.position);
				Transform clone = Instantiate(bullet, bulletPosition.position, rot) as Transform;
				
				Physics.IgnoreCollision(clone.collider, collider, true);
				Destroy(clone.gameObject, 2.5f);
				
				nextFire = Time.time + fireRate;
				
				
				countBullets ++;
				
				// After the fifteenth shot, the counter resets and firing pauses until
				// fireResumeTime.
				if(countBullets > 14)
				{
					countBullets = 0;
					fireResumeTime = (int)(3 + Time.time);
					
					
					isMachineFire = false;
					
					
				}
				
			}//if end
		}
		
	}//function end
}//class end
