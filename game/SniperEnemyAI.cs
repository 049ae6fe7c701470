/*
 * Runs an enemy that, once the player is within enemyActivationDistance, chooses each frame
 * between gun-pointing, ready and attack animations based on distances to the player, and shows
 * idle once the player's health is gone. Update picks the state, Attack turns the model toward the
 * player and starts shooting, and BulletFire spawns bullets in bursts of fifteen. After each
 * burst, BulletFire sets fireResumeTime, which Attack reads to hold fire for about three seconds.
 * Spark reschedules itself, so one flame loop stays alive per enemy. The static flags
 * isCameraChange and enemiesStop are shared by every instance.
 */
using UnityEngine;

//this script is for static enemies


[System.Serializable]
public class SniperEnemyAI : MonoBehaviour 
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
	public AnimationClip dyingOnBackAnim;
	public AnimationClip dyingOnBeltAnim;
	public AnimationClip idleAnim;
	public AnimationClip attackAnim;
	public AnimationClip fireReadyAnim;
	public Transform bullet;
	public Transform bulletPosition;
	
	public AudioClip enemyAudio;
	
	/// <summary>
	/// Earliest Time.time at which BulletFire may spawn another bullet; with fireRate 0.2 this
	/// allows at most five shots a second.
	/// </summary>
	float nextFire;
	float fireRate = 0.2f;
	float bulletSpeed = 10.0f;
	/// <summary>
	/// Whole-second time before which Attack will not call BulletFire. It is truncated to an int,
	/// so a burst ending at 10.7 s gives (int)13.7 = 13 and only about a 2.3 s pause.
	/// </summary>
	int fireResumeTime;
	/// <summary>
	/// Shots fired in the current burst; BulletFire resets it after the fifteenth.
	/// </summary>
	int countBullets = 0;
	bool isMachineFire = false;
	
	 public RotationConstraint   SPlayerRotation;

	
	
	//my variables
	public  AudioClip zombieFootStep;
	public  AudioClip zombieAttack1;
	public  AudioClip zombieAttack2;
	public  AudioClip playerHit1;
	public  AudioClip playerHit2;

    public  Transform player;
	public  Transform model;
	Transform _me;

    public  Transform enemyForDist;
    public  Transform playerForDist;
	
    public  Transform checkHitByEnemy;
    public  Transform flamePos;
	
	float tempspeed;
	public  float localSpeed = 5.0f;
	
	public  float attackDist = 5;
	float time;
	
	float alpha;
    public float sniperOutRange;
	
	bool isZombieHit;
    bool isZombieRun;
	
	[System.NonSerializedAttribute]public static  bool isZombieHitPlayer ;
	
    public bool isDrawBloodTexture;
	
	 public Texture bloodTexture;


	 
    public int enemyActivationDistance = 30;
	
	/// <summary>
	/// Static, so one value is shared by every enemy of this type; each Start writes it again, so
	/// the last enemy to start sets it.
	/// </summary>
	[System.NonSerializedAttribute]public static bool isCameraChange;
	[System.NonSerializedAttribute]public static bool enemiesStop;
	
	public GameObject flame;
	
	public GameObject camera1;
	public PlayerProperties PlayerPropertiesVar;

    float damage = 0.5f;



    public virtual void Start() 
    {
		isCameraChange = true;
		enemiesStop = false;
		player = GameObject.Find ("Player").transform;
		// Keeps the configured speed so Update can restore localSpeed after setting it to 0 inside
		// attackDist.
		tempspeed = localSpeed;
		if (!_me)
			_me = transform;

		
		// Loads the texture named "damage" from a Resources folder, replacing any texture assigned
		// in the inspector.
		bloodTexture = (Texture)Resources.Load("damage", typeof(Texture));
	}
	
	public virtual void Update ()
	{
		
		// A dead player takes priority over every distance check, and the enemy drops back to
		// idle.
		if (PlayerProperties.playerHealth <= 0)
		{
			model.animation.Stop(attackAnim.name);
			model.animation.Play(idleAnim.name);  
		}
		else if (Vector3.Distance (playerForDist.position, enemyForDist.position) <= enemyActivationDistance)
		{

            if (Vector3.Distance(playerForDist.position, enemyForDist.position) <= sniperOutRange)
			{
				// While a death animation plays, the frame changes nothing.
				if(model.animation.IsPlaying(dyingOnBackAnim.name)|| model.animation.IsPlaying(dyingOnBeltAnim.name))
				{
					//nothing;
				}
				else if(model.animation.IsPlaying(dyingOnBeltAnim.name)|| model.animation.IsPlaying(dyingOnBeltAnim.name))
				{
					//nothing
				}
				else if(model.animation.IsPlaying(pointingGunAnim.name) || model.animation.IsPlaying(fireReadyAnim.name))
				{
					model.animation.Stop(pointingGunAnim.name);
					model.animation.Stop(fireReadyAnim.name);
				}
				else
				{
					// This test uses _me and player, not the ForDist transforms used by the range
					// checks above.
					if (Vector3.Distance (_me.position, player.position) <= attackDist)
					{
						localSpeed = 0 ;

						if(model.animation.IsPlaying("Daying_on_belt")||model.animation.IsPlaying("Daying_on_back"))
						{
							//nothing
						}
						else
						{
							Attack();
						}

						
						// Freezes physics rotation so only the Slerp in Attack turns the enemy.
						rigidbody.constraints = RigidbodyConstraints.FreezeRotation;
						
					}
					else
					{
						//nearAttack
						model.animation[attackAnim.name].layer = -1;
						
					
						localSpeed = tempspeed;
					}

				}
			}
			else if (Vector3.Distance (_me.position, player.position) <= sniperOutRange)
			{
				//Gun pointing	
				
				model.animation[pointingGunAnim.name].layer = 2;
				
				
				if(!model.animation.IsPlaying("Daying_on_back"))
                    model.animation.Play(pointingGunAnim.name);
			}
			else
			{
				//Gun pointing	
				
				model.animation[fireReadyAnim.name].layer = 3;
				
				if(!model.animation.IsPlaying("Daying_on_back"))
                    model.animation.Play(fireReadyAnim.name);
			}

        }
    }//update end

    public virtual void Attack()
    {
        if (model.animation.IsPlaying("fallBack") || model.animation.IsPlaying("fallToFace") || model.animation.IsPlaying("hit1"))
		{
			return;
		}
        model.animation.Play(attackAnim.name);

        // Spark reschedules itself every 25 s, so IsInvoking stays true after the first call and
        // this starts the loop only once.
        if (!IsInvoking("Spark")) Invoke("Spark", 0.5f);

        // Bullets are held back during the pause that follows each fifteen-shot burst.
        if (Time.time > fireResumeTime)
        {

            Invoke("BulletFire", 0);

        }

        model.animation[attackAnim.name].layer = 1;

        // Turns a fraction of the way each frame; at 60 fps, deltaTime × 9 ≈ 0.15 of the remaining
        // angle. The next line drops pitch and roll so the model stays upright.
        model.rotation = Quaternion.Slerp(model.rotation, Quaternion.LookRotation(player.position - model.position), Time.deltaTime * 9);
        model.eulerAngles = new Vector3(0, model.eulerAngles.y, 0);

        // With the one-second Invoke, an attack sound plays at most about once a second, however
        // often Attack runs.
        if (!isZombieHit)
        {
            isZombieHit = true;
            Invoke("ZombieHitPlayer", 1);
        }

    }
	
	public virtual void ZombieHitPlayer()
	{
		// The integer form of Random.Range excludes its upper bound, so this yields only 0 or 1,
		// each about half the time.
		int attackSound = Random.Range(0,2);
		if(attackSound == 0)
		{
			audio.PlayOneShot(zombieAttack1, 2);
		}
		else audio.PlayOneShot(zombieAttack2, 2);
		
		isZombieHit = false;
	}
	
	public virtual void ZombieRun()
	{
		
		
	}
	
	public virtual void PlayerHit()
	{
		audio.PlayOneShot(playerHit1, 2);
	}
	
	public virtual void ForDrawingBloodTexture()
	{
		isDrawBloodTexture = false;
	}

    /// <summary>
    /// Spawns the flame effect at flamePos, removes it after one second, and calls itself again 25
    /// s later.
    /// </summary>
    public virtual void Spark()
    {



        // Clone the explosion prefab so we can modify it.
        GameObject puff = (GameObject)Instantiate(flame, flamePos.transform.position, flamePos.transform.rotation);

        Destroy(puff, 1f);


        Invoke("Spark", 25);
    }
	
	public virtual void StartOldCamera()
	{
		isCameraChange = false;
		enemiesStop = false;
        print("camera changed");

    }
	
	public virtual void BulletFire()
	{
		
		
		if(Time.time > nextFire)
		{
			isMachineFire = true;
			
			
			Transform clone = Instantiate(bullet, bulletPosition.position, bulletPosition.rotation) as Transform;
			
			// The local velocity (0, -38, 110), with 110 = bulletSpeed 10 + 100, is turned into
			// world space using this object's rotation, not bulletPosition's.
			clone.rigidbody.velocity = transform.TransformDirection(new Vector3(0, -38, bulletSpeed+100)); //here the x is left-right
			// Stops the bullet from colliding with the enemy that fired it.
			Physics.IgnoreCollision(clone.collider, collider, true);
			Destroy(clone.gameObject, 2.5f);
			
			nextFire = Time.time + fireRate;
			
			
			countBullets ++;
			
			// Passes after the fifteenth shot; fireResumeTime is then set three seconds ahead.
			if(countBullets > 14)
			{
				countBullets = 0;
				fireResumeTime = (int)(3 + Time.time);
				
				
				isMachineFire = false;
				
				
			}
			
		}//if end
		
	}//function end
}//class end
