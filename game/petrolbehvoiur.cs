/*
 * Drives an enemy soldier that attacks when it is within 30 units of the object named Player and
 * gameGUI.stopescene is false. It turns toward the player, fires bullets, spawns flames, raycasts
 * to drain PlayerProperties.playerHealth, and draws a full-screen blood texture. Update decides
 * each frame and calls Attack through Invoke with no delay. Attack calls BulletFire, which fires
 * in bursts, and schedules Spark. Once a dying animation plays, clearing ismoving and ISpark stops
 * shooting, movement and flames.
 */
using UnityEngine;

[System.Serializable]
public class petrolbehvoiur : MonoBehaviour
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
public GameObject prefebRLParticalenemy;
public GameObject rlRocketenemy;
private GameObject prefebRL;

public Transform bullet;
public Transform bulletPosition;
public AudioClip enemyAudio;
private float nextFire = 0.0f;
private float fireRate = 0.2f;
private float bulletSpeed = 5.0f;
private int fireResumeTime = 0;
private int countBullets = 0;
private bool isMachineFire = false;

public AudioClip zombieFootStep;
public AudioClip zombieAttack1;
public AudioClip zombieAttack2;
public AudioClip playerHit1;
public AudioClip playerHit2;
public AudioClip enemyDie1;
public AudioClip enemyDie2;

public Transform player;
public Transform model;
private Transform _me;

public Transform enemyForDist;
public Transform playerForDist;
public Transform checkHitByEnemy;
public Transform flamePos;


private float tempspeed;

public float localSpeed = 5;
public float attackDist = 5;

private float time;

private float alpha;

private bool isZombieHit;
private bool isZombieRun;
[System.NonSerialized]
public static bool isZombieHitPlayer;
public bool isDrawBloodTexture;
private bool ismoving = true;
private bool ISpark = true;
private bool ISfollowplayer;
[System.NonSerialized]
public static bool petrolbehvr;

public Texture bloodTexture;

public int enemyActivationDistance = 40;
public GameObject flame;

public PlayerProperties PlayerPropertiesVar;
public int Distanc = 0;

/// <summary>
/// Gravity stays off until Attack or followplayer first runs.
/// </summary>
public virtual void Start () {
	gameObject.rigidbody.useGravity=false;
	player = GameObject.Find("Player").transform;
	tempspeed = localSpeed;
}

public virtual void Update (){
	 
	// The distance is truncated to int, so 29.9 counts as 29 and is in range.
	Distanc = (int)Vector3.Distance(player.position , transform.position);
	
	if(!gameGUI.stopescene)
	{
		if(Distanc<30)
		{	
			ISfollowplayer=false;
			
			isDrawBloodTexture=true;
			
			Invoke("Attack", 0);
		}
		else{
			isDrawBloodTexture=false;
		
		}
	}	if(model.animation.IsPlaying(dyingonBackAnim.name) || model.animation.IsPlaying(dyingOnBeltAnim.name))
	{
		// This check runs even while the scene is stopped. Freezing position and rotation holds
		// the body in place.
		gameObject.rigidbody.constraints = RigidbodyConstraints.FreezePosition | RigidbodyConstraints.FreezeRotation;
		isDrawBloodTexture=false;
		ismoving=false;
		ISpark=false;
	}
	if(ISfollowplayer==true)
	{
		isDrawBloodTexture=false;
		
		Invoke("followplayer", 0);
		gameObject.rigidbody.useGravity=true;
	}
}

public virtual void OnGUI()
{
	if(isDrawBloodTexture)
		GUI.DrawTexture(new Rect (0,0,Screen.width,Screen.height), bloodTexture);
}

public virtual void Attack () {
	if(ismoving==false) return;
	gameObject.rigidbody.useGravity=true;
		
		// Turns toward the player, then zeroes pitch and roll so the model only turns about the
		// vertical axis.
		model.rotation = Quaternion.Slerp (model.rotation,Quaternion.LookRotation (player.position - model.position), Time.deltaTime * 9);
		model.eulerAngles = new Vector3 (0, model.eulerAngles.y, 0);
			if(Time.time>fireResumeTime){
				Invoke("BulletFire", 0);
			}
		
		// Attack schedules a Spark 0.5 s later unless one is already pending.
		if(!IsInvoking("Spark")) Invoke("Spark", 0.5f);
		
		model.animation.Play(fireSittingAnim.name);
		
		isZombieRun = false;
		
		Vector3 fwd=player.position-transform.position;
	   
		RaycastHit hit;
		// The ray starts 0.16 above the pivot. A visible player loses 0.8 for each bullet fired.
		if (Physics.Raycast (transform.position + new Vector3(0, 0.16f, 0), fwd, out hit)) {
			Vector3 point = hit.point - transform.position;
			Vector3 direction = Vector3.Reflect(point, hit.normal);
			Debug.DrawLine (transform.position, hit.point, Color.red);
			Debug.DrawRay (hit.point, direction, Color.green);
			if(hit.collider.tag == "Player"||hit.collider.tag == "MainCamera"){
				if(Time.time>fireResumeTime && Time.time>nextFire) PlayerProperties.playerHealth -= 0.8f;
				isDrawBloodTexture=true;
				
			}
		}
}

public virtual void followplayer () {

	gameObject.rigidbody.useGravity=true;
		model.rotation = Quaternion.Slerp (model.rotation,Quaternion.LookRotation (player.position - model.position), Time.deltaTime * 9);
		model.eulerAngles = new Vector3 (0, model.eulerAngles.y, 0);
		
		if(ismoving){
			// Moves localSpeed units per second along the model's facing, using the rigidbody so
			// physics still applies.
			Vector3 forward = model.TransformDirection(0, 0, localSpeed);
		    rigidbody.MovePosition(new Vector3 (rigidbody.position.x,rigidbody.position.y, rigidbody.position.z) +forward * Time.deltaTime );
		
			model.animation.Play(runAnim.name);
		}
}


public virtual void PlayerHit () {
	audio.PlayOneShot(playerHit1, 2.0f);
}




public virtual void ForDrawingBloodTexture () {
	isDrawBloodTexture = false;
}

/// <summary>
/// While ISpark is true, spawns a flame at flamePos and reschedules itself every 25 s.
/// </summary>
public virtual void Spark () {
	if(ISpark==true){
		GameObject petrolBlast = (GameObject)Instantiate(flame,flamePos.transform.position,flamePos.transform.rotation);
		Destroy(petrolBlast,1f);
		Invoke("Spark", 25);
	}
}

/// <summary>
/// Plays the clip from a temporary object at position, which is destroyed after the clip's length.
/// Also plays the clip at volume 2 on this object's own source.
/// </summary>
public virtual AudioSource PlayAudioClip(AudioClip clip, Vector3 position, float volume) {
   GameObject go = new GameObject("One shot audio");
   go.transform.position = position;
   AudioSource source = go.AddComponent(typeof(AudioSource)) as AudioSource;
   source.clip = clip;
   source.volume = volume;
   source.minDistance = 20;
   source.Play();
   audio.PlayOneShot(clip, 2.0f);
   Destroy(go, clip.length);
   
   return source;
}

/// <summary>
/// Fires at most once per fireRate (0.2 s). The 15th bullet resets the count and pauses fire until
/// the truncated fireResumeTime. For example, at Time.time 10.7 that value is 13, a 2.3 s
/// pause.
/// </summary>
public virtual void BulletFire ()
{
		if(ismoving==false){
			return ;
		}
		if(Time.time>nextFire)
		{
			Invoke("PlayerHit", 0);
			isMachineFire=true;
		  Quaternion bulletrot = Quaternion.LookRotation (player.transform.position - transform.position);
		  Transform clone = Instantiate(bullet, bulletPosition.position, bulletrot) as Transform;
		  // Velocity is in this object's local axes: forward 155 with a sideways offset of -4. The
		  // bullet ignores this enemy's collider and is destroyed after 2.5 s.
		  clone.rigidbody.velocity = transform.TransformDirection(new Vector3(-4, 0, bulletSpeed+150));
		
		  Physics.IgnoreCollision(clone.collider, collider);
		  Destroy(clone.gameObject, 2.5f);
		  
		  nextFire = Time.time + fireRate;
		  countBullets++;
		  if(countBullets>14){
		  countBullets=0;
		  	fireResumeTime=(int)(3+Time.time);
		  	isMachineFire=false;
		  }
		}
}

}
