/*
 * When any contact comes from a collider tagged "rocket", sets the child Animator's Destroy bool
 * and retags this object "finish". Start caches that Animator once.
 */
using UnityEngine;

[System.Serializable]
public class tankcollision : MonoBehaviour
{

 private Animator animator;


public virtual void Start () {
	animator = (Animator)gameObject.GetComponentInChildren(typeof(Animator));
}

public virtual void Update () {

}

public virtual void OnCollisionEnter ( Collision collision){



	  foreach (ContactPoint contact in collision.contacts) {
        if (contact.otherCollider.tag.Equals ( "rocket")){
         
          animator.SetBool("Destroy",true);
          gameObject.tag = "finish";
       
        }
        }
        
}

}
