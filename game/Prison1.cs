/*
 * Once gameGUI.open_gate is set and the controller has touched a Test-tagged collider, slides gril
 * along world x at one unit per second until its truncated x equals its start plus 7, then sets
 * the static released flag. Touching a healthbox destroys it and adds 300 to Test.player_health.
 */
using System;
using UnityEngine;
/// <summary>
/// This script is for Prison(1) event
/// </summary>
public class Prison1 : MonoBehaviour
{
	public GameObject plan;
	public GameObject gril;
	public int temp_pos;
	public bool open;
	[System.NonSerialized]public static bool released;
	void Start()
	{
		temp_pos = (int)gril.transform.position.x;
		released = false;
		open = false;
	}

	void Update()
	{
		if(gameGUI.open_gate == true){
			if (open == true)
			{
				print("open in");
				if((int)gril.transform.position.x != temp_pos + 7){
					print("moving");
					gril.transform.Translate (Vector3.right * Time.deltaTime, Space.World);
				}else
					released = true;
			}
		}
	}

	 void OnControllerColliderHit(ControllerColliderHit hit)
    {
		if (hit.collider.tag == "Test")
		{
			open = true;
		}else if (hit.collider.tag == "healthbox")
		{
			Destroy(hit.collider.gameObject);//delete thg
			// Example: 600 becomes 900, but 800 becomes 999 rather than 1100.
			if(Test.player_health+300 <= 999)
				Test.player_health += 300;
			else
				Test.player_health = 999;
		}
    }
}
