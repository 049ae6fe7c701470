/*
 * On the first Space press, spawns one bullet rotated to face the Player-tagged object found at
 * Start, offset five units along world forward and five along world right from InitPos. The init
 * flag limits it to a single shot.
 */
using UnityEngine;
public class Enemy_Weapon_script : MonoBehaviour
{
	public GameObject bullet_prefab;
	public GameObject target;
	public Transform InitPos;
	public bool init = false;

	void Start()
	{
		target = GameObject.FindGameObjectWithTag("Player");
	}
		
	void Update()
	{
		if (Input.GetKey(KeyCode.Space)==true && init == false)
		{
			init = true;
			Quaternion r = Quaternion.LookRotation(target.transform.position - transform.position);
			Instantiate(bullet_prefab, InitPos.position + Vector3.forward * 5f +Vector3.right*5, r);//look at player
		}
	}
}
