/*
 * Launches the projectile forward on start, then destroys it after one second or on collision,
 * spawning an explosion at each contact.
 */
using System;
using UnityEngine;

[Serializable]
public class Bullet_script : MonoBehaviour
{
    public UnityEngine.GameObject explosion_Prefab;

    public virtual void Start()
    {
        this.GetComponent<Rigidbody>().AddRelativeForce(Vector3.forward * 50);
        // The string must match the method name exactly; renaming DestroyObject silently stops the
        // timeout.
        Invoke("DestroyObject", 1);
    }

    public virtual void OnCollisionEnter(UnityEngine.Collision collision)
    {
        foreach (UnityEngine.ContactPoint contact in collision.contacts)
        {
            if (contact.otherCollider.tag.Equals("Player") || contact.otherCollider.tag.Equals("MainCamera"))
                print("target hited");
            UnityEngine.Object.Instantiate(this.explosion_Prefab, contact.point, transform.rotation);
            // Destroy is deferred to the end of the frame, so the loop still runs for every
            // contact and spawns one explosion per contact point.
            UnityEngine.Object.Destroy(this.gameObject);
        }
    }

    public virtual void DestroyObject()
    {
        UnityEngine.Object.Destroy(this.gameObject);
    }

    public virtual void Main()
    {
    }
}
