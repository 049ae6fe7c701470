/*
 * Draws a square radar on the GUI layer. Start sizes it as a percentage of screen width and places
 * its centre by the chosen corner or edge. Each OnGUI pass draws the background, then a blip for
 * every MainCamera-tagged object. drawBlip turns a world object's offset from centerObject into a
 * rotated screen offset scaled by mapScale, and skips objects beyond the radar's radius. The
 * tag-specific DrawBlipsFor methods all share that path and differ only in tag and texture.
 * ExecuteInEditMode makes the radar draw in the editor too.
 */
using UnityEngine;
 
[ExecuteInEditMode ()]
public class RadarSystem : MonoBehaviour
{
	/* Textures */	
	public Texture blip;
	public Texture blipChasing;
	public Texture blipSniper;
	public Texture radarBG;
	public Texture radarBG1;
	public Texture radarBG2;
	public Texture radarBG3;
	public Texture radarBG4;
	
	public Transform centerObject; // the transform of the object who looks around
	/// <summary>
	/// Converts world units to radar pixels: 0.3 turns ten units into three pixels. It also sets
	/// the visible world radius in drawBlip.
	/// </summary>
	public float mapScale = .3f; 
	public int mapSizePercent = 15; // size of the radar in percentage of the screen
	public bool checkAIscript = true;
	[System.NonSerialized]public static bool showmap;
	
	public string enemyTag = "Enemy";
	public string playerTag = "Capsule";
	
	public enum radarLocationValues {topLeft, topCenter, topRight, middleLeft, middleCenter, middleRight, bottomLeft, bottomCenter, bottomRight, custom};
	public radarLocationValues radarLocation = radarLocationValues.bottomLeft;
	
	/// <summary>
	/// Set once by setMapLocation; mapHeight always equals mapWidth, so the radar is square.
	/// </summary>
	private float mapWidth;
	private float mapHeight;	
	
	private Vector2 mapCenter;
	public Vector2 mapCenterCustom;
	/// <summary>
	/// Divisors used by setMapLocation: the Y one only for the y of topLeft and topRight, the X one
	/// for every other position.
	/// </summary>
	private float mapDrawPositionX= 2.5f;
	private float mapDrawPositionY = 1.5f;
	
	
	
	public	void  Start ()
	{
		// Runs only here, so OnGUI keeps the screen size that was read at Start.
		setMapLocation ();

	}
	
	
	
	public	void  OnGUI ()
	{
		// The background is centred on mapCenter; GUI y grows downward from the top of the screen.
		GUI.DrawTexture(new Rect(mapCenter.x - mapWidth/2, mapCenter.y - mapHeight/2, mapWidth, mapHeight), radarBG);//OnGUI draw
		DrawBlipsForPlayer();
	}
	
	
	
	/// <summary>
	/// Rotates go's x-z offset from centerObject by centerObject's yaw so its facing direction
	/// points up on screen, then draws a 6x6 texture at mapCenter plus that offset. Height
	/// difference adds to the distance but not to the direction.
	/// </summary>
	public	void  drawBlip (GameObject go,Texture aTexture)
	{
		Vector3 centerPos = centerObject.position;
		Vector3 startPos = go.transform.position;
		
		print ("Center position : " + centerPos + "Extart position : " + startPos);
		
		float distance = Vector3.Distance(centerPos, startPos);//距離算法
		float dx = centerPos.x - startPos.x;
		float dz = centerPos.z - startPos.z;
		// Example with yaw 0: a target 10 units straight ahead gives dx 0 and dz -10, Atan2 180,
		// angle -90, so X 0 and Y -10. After mapScale 0.3 the blip sits 3 pixels above centre. A
		// target 10 units toward +x gives angle -360 and lands 3 pixels right.
		float angle = Mathf.Atan2( dx, dz ) * Mathf.Rad2Deg - 270 - centerObject.eulerAngles.y;//三角角度算法
		float objectPosX = (distance * Mathf.Cos(angle * Mathf.Deg2Rad));//座標換水平
		float objectPosY =(distance * Mathf.Sin(angle * Mathf.Deg2Rad));				
			
		objectPosX *= mapScale;
		objectPosY *= mapScale;
		
		// The limit is in world units. With a 1000-pixel-wide screen and 15 percent, mapWidth is
		// 150, so the limit is 75 / 0.3 = 250 units. The offset places the blip's top-left corner,
		// not its centre.
		if (distance <= mapWidth * .5f / mapScale)
			GUI.DrawTexture(new Rect(mapCenter.x+ objectPosX,mapCenter.y + objectPosY , 6, 6), aTexture);//算法
	}
	
	/// <summary>
	/// Each DrawBlipsFor method collects every object with one fixed tag and passes it to drawBlip
	/// with that group's texture. When no object has the tag, nothing is drawn.
	/// </summary>
	public	void  DrawBlipsForSniperEnemy ()
	{
		GameObject[] gos = null;
		gos = GameObject.FindGameObjectsWithTag ("SniperEnemy");
		
		foreach(GameObject go in gos) {
			Texture aTexture = blipSniper;
			
			if (checkAIscript == true) {//avoid the color of texture is different and AI script order
				
			}
			drawBlip (go, aTexture);
		}	
	}
			
	/// <summary>
	/// Uses the MainCamera tag and the chasing texture; this is the group OnGUI draws.
	/// </summary>
	public	void  DrawBlipsForPlayer ()
	{
		GameObject[] gos = null;
		gos = GameObject.FindGameObjectsWithTag ("MainCamera");
		
		foreach(GameObject go in gos) {
			Texture aTexture = blipChasing;
			
			if (checkAIscript == true) {//avoid the color of texture is different and AI script order
				
			}
			drawBlip (go, aTexture);
		}	
	}
	
	public	void  DrawBlipsForPatrolEnemy ()
	{
		GameObject[] gos = null;
		gos = GameObject.FindGameObjectsWithTag ("PatrolEnemy");
		
		foreach(GameObject go in gos) {
			Texture aTexture = blip;

			
				
			if (checkAIscript == true) {//avoid the color of texture is different and AI script order
				
			}
			drawBlip (go, aTexture);
		}	
	}

	public	void  DrawBlipsForStaticEnemyGun ()
	{
		GameObject[] gos = null;
		gos = GameObject.FindGameObjectsWithTag ("StaticEnemyGun");
		
		foreach(GameObject go in gos) {
			Texture aTexture = blip;
			
			
			
			if (checkAIscript == true) {//avoid the color of texture is different and AI script order
				
			}
			drawBlip (go, aTexture);
		}	
	}



	public	void  DrawBlipsForStaticEnemyRifle ()
	{
		GameObject[] gos = null;
		gos = GameObject.FindGameObjectsWithTag ("StaticEnemyRifle");
		
		foreach(GameObject go in gos) {
			Texture aTexture = blip;
			
			
			
			if (checkAIscript == true) {//avoid the color of texture is different and AI script order
				
			}
			drawBlip (go, aTexture);
		}	
	}

	public	void  DrawBlipsForSniperLyingEnemy ()
	{
		GameObject[] gos = null;
		gos = GameObject.FindGameObjectsWithTag ("SniperLyingEnemy");
		
		foreach(GameObject go in gos) {
			Texture aTexture = blipSniper;
			
			
			
			if (checkAIscript == true) {//avoid the color of texture is different and AI script order
				
			}
			drawBlip (go, aTexture);
		}	
	}

	public	void  DrawBlipsForTankBody ()
	{
		GameObject[] gos = null;
		gos = GameObject.FindGameObjectsWithTag ("TankBody");
		
		foreach(GameObject go in gos) {
			Texture aTexture = blip;
			
			
			
			if (checkAIscript == true) {//avoid the color of texture is different and AI script order
				
			}
			drawBlip (go, aTexture);
		}	
	}

	/// <summary>
	/// Example, bottomLeft on a 1000 by 600 screen at 15 percent: mapWidth and mapHeight are 150,
	/// and the centre sits at 150 / 2.5 = 60 across and 600 - 60 = 540 down. Custom takes
	/// mapCenterCustom directly as screen pixels.
	/// </summary>
	public	void  setMapLocation (){
		mapWidth = Screen.width * mapSizePercent/100f;
		mapHeight = mapWidth;
		
		if (radarLocation == radarLocationValues.topLeft) {
			mapCenter = new Vector2 (mapWidth / mapDrawPositionX, mapHeight / mapDrawPositionY);
			
		} else if (radarLocation == radarLocationValues.topCenter) {
			mapCenter = new Vector2 (Screen.width / mapDrawPositionX, mapHeight / mapDrawPositionX);
		} else if (radarLocation == radarLocationValues.topRight) {
			mapCenter = new Vector2 (Screen.width - mapWidth / mapDrawPositionX, mapHeight / mapDrawPositionY);
		} else if (radarLocation == radarLocationValues.middleLeft) {
			mapCenter = new Vector2 (mapWidth / mapDrawPositionX, Screen.height / mapDrawPositionX);
		} else if (radarLocation == radarLocationValues.middleCenter) {
			mapCenter = new Vector2 (Screen.width / mapDrawPositionX, Screen.height / mapDrawPositionX);
		} else if (radarLocation == radarLocationValues.middleRight) {
			mapCenter = new Vector2 (Screen.width - mapWidth / mapDrawPositionX, Screen.height / mapDrawPositionX);
		} else if (radarLocation == radarLocationValues.bottomLeft) {
			mapCenter = new Vector2 (mapWidth / mapDrawPositionX, Screen.height - mapHeight / mapDrawPositionX);
		} else if (radarLocation == radarLocationValues.bottomCenter) {
			mapCenter = new Vector2 (Screen.width / mapDrawPositionX, Screen.height - mapHeight / mapDrawPositionX);
		} else if (radarLocation == radarLocationValues.bottomRight) {
			mapCenter = new Vector2 (Screen.width - mapWidth / mapDrawPositionX, Screen.height - mapHeight / mapDrawPositionX); 
		} else if (radarLocation == radarLocationValues.custom) {
			mapCenter = mapCenterCustom;
		}
	}
}
