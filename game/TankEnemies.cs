/*
 * Runs a tank enemy that attacks while the player is within 50 units and gameGUI.stopescene is
 * false. Update schedules Attack every frame in range. Attack turns the model toward the player,
 * fires bursts through BulletFire and starts the self-repeating Spark effect. It also raycasts
 * toward the player and deals damage when the ray reaches the Player or MainCamera. A collision
 * contact tagged "rocket" sets the Animator's "Destroy" flag and ISblast. From then on, Attack,
 * Spark, BulletFire and the OnGUI overlay all do nothing. Bursts and pauses follow the same
 * nextFire, countBullets and fireResumeTime scheme as the other shooters.
 */
using UnityEngine;

//this script is for static enemies


[System.Serializable]
public class TankEnemies : MonoBehaviour 
{
	
    Animator animator;
    /// <summary>
    /// Set by a rocket hit and never cleared here, so the tank stays disabled afterwards.
    /// </summary>
    public bool ISblast = false;

    public GameObject damageGO;
    public GameObject prefebRLParticalenemy;
    public GameObject rlRocketenemy;
    GameObject prefebRL;
    public Transform bullet;
    public Transform bulletPosition;

    public AudioClip enemyAudio;

    float nextFire;
    float fireRate = 0.2f;
    float bulletSpeed = 5.0f;
    int fireResumeTime;
    int countBullets = 0;
    bool isMachineFire = false;

    public AudioClip zombieFootStep;

    public AudioClip zombieAttack1;

    public AudioClip zombieAttack2;

    public AudioClip playerHit1;

    public AudioClip playerHit2;

    public AudioClip enemyDie1;

    public AudioClip enemyDie2;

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

    bool isZombieHit;
    bool isZombieRun;

    [System.NonSerializedAttribute]public static bool isZombieHitPlayer;
    public bool isDrawBloodTexture;
    bool ismoving = true;

    public Texture bloodTexture;

    public int enemyActivationDistance = 40;

    public GameObject flame;
    public PlayerProperties PlayerPropertiesVar;
    public int Distanc = 0;




    public virtual void Start()
    {
        gameObject.rigidbody.useGravity = false;
        // Takes the first Animator on this object or its children; OnCollisionEnter needs it to be
        // present.
        animator = (Animator)gameObject.GetComponentInChildren(typeof(Animator));
        player = GameObject.Find("Player").transform;
        tempspeed = localSpeed;
    }

    public virtual void Update()
    {
        Distanc = (int)Vector3.Distance(player.position, transform.position);

        if (!gameGUI.stopescene)
        {
            if (Distanc < 50)
            {
                Invoke("Attack", 0);
                gameObject.rigidbody.useGravity = true;
            }
            else
            {
                CancelInvoke("Attack");
                CancelInvoke("Spark");
                // Leaving range also hides the blood overlay, which Attack would otherwise leave
                // on.
                isDrawBloodTexture = false;
            }
        }
    }//update end
    public virtual void OnGUI()
    {

        if (!ISblast && isDrawBloodTexture)
        {
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), bloodTexture);
        }
    }

    public virtual void Attack()
    {
        if (!ISblast)
        {
            gameObject.rigidbody.useGravity = true;

            // A Slerp factor of 3 turns the tank about a third as fast as the 9 used by the foot
            // soldiers; the direction is measured from transform rather than from model.
            model.rotation = Quaternion.Slerp(model.rotation, Quaternion.LookRotation(player.position - transform.position), Time.deltaTime * 3);
            model.eulerAngles = new Vector3(0, model.eulerAngles.y, 0);

            if (Time.time > fireResumeTime)
            {

                Invoke("BulletFire", 0);

            }

            if (!IsInvoking("Spark")) Invoke("Spark", 0.5f);
            isZombieRun = false;

            Vector3 fwd = player.position - transform.position;


            RaycastHit hit = new RaycastHit();
            // The ray starts 0.5 units up, and the whole offset from transform to player is used
            // as its direction.
            if (Physics.Raycast(transform.position + new Vector3(0, 0.5f, 0), fwd, out hit))
            {
                Vector3 point = hit.point - transform.position;
                Vector3 direction = Vector3.Reflect(point, hit.normal);

                Debug.DrawLine(transform.position, hit.point, Color.red);
                Debug.DrawRay(hit.point, direction, Color.green);
                if (hit.collider.tag == "Player" || hit.collider.tag == "MainCamera")
                {
                    // Each qualifying call removes 2 health, but only outside a burst pause and
                    // once nextFire has passed.
                    if (Time.time > fireResumeTime && Time.time > nextFire) PlayerProperties.playerHealth = PlayerProperties.playerHealth - 2;
                    isDrawBloodTexture = true;
                }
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
        if (!ISblast)
        {
            // Clone the explosion prefab so we can modify it.
            GameObject puff = (GameObject)Instantiate(flame, flamePos.transform.position, flamePos.transform.rotation);

            Destroy(puff, 1f);

            
        // The loop re-arms only while the tank is intact; after ISblast, the next call neither
        // spawns a flame nor reschedules.
        Invoke("Spark", 25);
        }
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
		
		Destroy(go, clip.length);
		
		return source;
	}

    // A rocket touching the tank triggers its destruction
    public virtual void OnCollisionEnter(Collision collision)
    {
        // Checks every contact, so a rocket touching anywhere on the tank is enough.
        foreach (ContactPoint contact in collision.contacts)
        {

            if (contact.otherCollider.tag.Equals("rocket"))
            {
                 animator.SetBool("Destroy", true);
                ISblast = true;
            }
        }
    }//func
	
	public virtual void BulletFire()
	{
		
        if (!ISblast)
        {

            if (Time.time > nextFire)
            {
                Invoke("PlayerHit", 0);
                isMachineFire = true;


                Quaternion rot = Quaternion.LookRotation(player.position - transform.position);
                Transform clone = Instantiate(bullet, bulletPosition.position, rot) as Transform;

                // The local velocity (-4, 0, 155) uses this object's rotation; the -4 on x shifts
                // the bullet sideways, and 155 is bulletSpeed 5 + 150.
                clone.rigidbody.velocity = transform.TransformDirection(new Vector3(-4, 0, bulletSpeed + 150)); //here the x is left-right
                Physics.IgnoreCollision(clone.collider, collider, true);
                Destroy(clone.gameObject, 2.5f);

                nextFire = Time.time + fireRate;


                countBullets++;

                // After the fifteenth shot, firing pauses for about three seconds via
                // fireResumeTime.
                if (countBullets > 14)
                {
                    countBullets = 0;
                    fireResumeTime = (int)(3 + Time.time);


                    isMachineFire = false;


                }

            }//if end
        }

	}//function end
}//class end
