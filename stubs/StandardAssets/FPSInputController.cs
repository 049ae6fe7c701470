// Replacement for Unity's Standard Assets FPSInputController: moves the object's CharacterController
// by the axes Horizontal and Vertical in its own facing, and tells whether the player is moving.
using UnityEngine;

public class FPSInputController : MonoBehaviour
{
	public static bool isPlayerMoveActive;
	public float speed = 6f;

	void Update()
	{
		Vector3 direction = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
		isPlayerMoveActive = direction != Vector3.zero;
		if (isPlayerMoveActive)
			GetComponent<CharacterController>().Move(transform.TransformDirection(direction) * speed * Time.deltaTime);
	}
}
