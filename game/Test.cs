/*
 * Enemy behaviour that runs every frame. Update checks the player's distance and the static pause
 * flag, then either calls attack or plays an idle or walk animation. attack turns toward the
 * player, creates the flash object once under the muzzle, and raycasts forward from a point fixed
 * in Start. A player hit drains the shared health and toggles the flash at most every half second.
 * OnGUI draws according to the blood flag that both methods set.
 */
using UnityEngine;



public class Test : MonoBehaviour {

    public GameObject player;
    public GameObject bullet;
    public Transform bulletPosition;
    public float nextFire;
	public AudioClip fire_sound;
    public AnimationClip sit_firing;
    public AnimationClip idle;
    public AnimationClip walk;
    public Texture2D bloodTexture;
    /// <summary>
    /// Static, so all enemies drain one shared value, and Start on any enemy resets it to 1000.
    /// </summary>
    public static float player_health { get { return PlayerProperties.playerHealth; } set { PlayerProperties.playerHealth = value; } }
    public static bool ispaused;
    public bool isDrawBloodTexture;
    public static bool attacking;
    private int countBullets;
    public float fireRate;

    private LayerMask mask;
	private Vector3 rayOrigin;
    public float maxDistance;
    
    
    
    public GameObject bulletclone;

	 private int playerlayer=9 ;

     

	void Start () {
        fireRate = 3.0f;
        nextFire = 0.0f;
        ispaused = false;
		player_health = 1000;
        // The ray origin is taken once, 2 units above the start position, so it stays put if the
        // enemy moves.
        rayOrigin = transform.position;
		rayOrigin.y = rayOrigin.y + 2f;
        isDrawBloodTexture = false;
		// Excludes only layer 9 from the raycast, so any other layer can block the ray.
		mask = ~(1<<playerlayer);
	}
	
	// Update is called once per frame
    void Update()
    {
        // Health of exactly 0 still counts as alive; only a negative value stops all action.
        if (player_health >= 0)
        {

            if (Application.loadedLevel == 5 || Application.loadedLevel == 6)
            {
                if (Vector3.Distance(transform.position,player.transform.position) < maxDistance)
                {
                    if (!ispaused)
                    {
                        attacking = true;
                        attack();

                    }
                }
                else
                {
                    attacking = false;
                    GetComponent<Animation>().Play(idle.name, PlayMode.StopAll);
                    isDrawBloodTexture = false;
                }
            }

            else if (Vector3.Distance(gameObject.transform.position, player.transform.position) < maxDistance && !ispaused)
            {
                attacking = true;
                attack();
            }
            else
            {
                attacking = false;
                GetComponent<Animation>().Play(walk.name, PlayMode.StopAll);
                isDrawBloodTexture = false;
            }
        }

        else
        {
            isDrawBloodTexture = false;
        }
	}

   public void  attack()
   {
       transform.LookAt(player.transform);
       
       // Unity's overloaded null check means this runs only when no clone exists or it was
       // destroyed.
       if (!bulletclone)
       {
           bulletclone = Instantiate(bullet, bulletPosition.position, Quaternion.identity) as GameObject;
           bulletclone.transform.parent = bulletPosition;
           bulletclone.transform.localRotation = Quaternion.Euler(0, -90, 0);
           bulletclone.SetActive(!bulletclone.activeSelf);
       }
       RaycastHit hit;

       if (Physics.Raycast(rayOrigin, transform.forward, out hit, 200.0f, mask)) {
           {
               

               if (hit.collider.tag == "Player" || hit.collider.tag == "MainCamera" || hit.collider.name == "Player")
               {
                   
                   GetComponent<Animation>().Play(sit_firing.name, PlayMode.StopAll);
                   isDrawBloodTexture = true;
                   // Damage is applied per frame while the ray hits, so its rate depends on frame
                   // rate: at 60 fps, 0.2 times 60 is 12 points a second.
                   player_health -= 0.2f;
                   // Limits the flash toggle to once every 0.5 seconds; damage is not limited by
                   // this.
                   if (Time.time > nextFire )
                   {

                       bulletclone.SetActive(!bulletclone.activeSelf);
                       nextFire = Time.time + 0.5f;
                   }
               }
               else
               {
                   isDrawBloodTexture = false;
               }
           }
       }
       else
       {
           print("not hiting");
           GetComponent<Animation>().Play(idle.name, PlayMode.StopAll);
           isDrawBloodTexture = false;
       }
     
   }

   private void flash()
    {
        if(attacking)
        {
        bulletclone.SetActive(!bulletclone.activeSelf);
        }
        else

        { bulletclone.SetActive(false);}

    }



    private void OnGUI()
    {
        if (isDrawBloodTexture)
        {
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), bloodTexture);
        }
    }
}
