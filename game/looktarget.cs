/*
 * Each frame casts a ray from the main camera's screen centre. If the ray hits a collider tagged
 * as one of three enemy kinds, this object turns toward it, the child named targeraim becomes the
 * lock point, and PlayerFire.crosshire is cleared. While locked, OnGUI draws the lock-on texture
 * centred on that point.
 */
using UnityEngine;
using UnityEngine.UI;


public class looktarget : MonoBehaviour {
	public int MaxAimRange=10000;
	public Texture2D TargetLockOnTexture ;
	GameObject target;
	public Camera CurrentCamera; 
	GameObject point;
	bool lockedcrosshire;
	public	void  Start (){
	}
	
	public	void  Update (){
		Ray ray = Camera.main.ViewportPointToRay(new Vector3(0.5f,0.5f,0));//screen middle point
		RaycastHit hit = new RaycastHit();
		if(Physics.Raycast(ray,out hit)&&//range infinity
			(hit.collider.tag=="StaticEnemyGun"||
			   hit.collider.tag=="StaticEnemyRifle"||
			   hit.collider.tag=="SniperLyingEnemy")){//tag "enemy"
			print("hited");
			target=hit.collider.gameObject;
			point=target.transform.FindChild("targeraim").gameObject;
			
			transform.LookAt(target.transform.position);
		}else  target=null;
		if (target!=null){//when target selected
			PlayerFire.crosshire=false;
			lockedcrosshire=true;
		}else{
			PlayerFire.crosshire=true;
			lockedcrosshire=false;
		}	
	}
	
	public	void  OnGUI (){//只為顯示
		Vector3 screenPoint=new Vector3();
		if (point)
			screenPoint=CurrentCamera.WorldToScreenPoint(point.transform.position);
		// Screen y is flipped because WorldToScreenPoint counts from the bottom while GUI rects
		// count from the top.
		if(lockedcrosshire)
			GUI.DrawTexture (new Rect(screenPoint.x-TargetLockOnTexture.width/2,Screen.height-screenPoint.y-TargetLockOnTexture.height/2,TargetLockOnTexture.width,TargetLockOnTexture.height), TargetLockOnTexture);
	}
}
