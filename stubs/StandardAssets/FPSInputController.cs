// Replacement for Unity's Standard Assets FPSInputController with its CharacterMotor: moves the object's
// CharacterController by the axes Horizontal and Vertical in its own facing, lets it fall under gravity
// until a collider below stops it, and tells whether the player is moving.
using UnityEngine;

public class FPSInputController : MonoBehaviour
{
	public static bool isPlayerMoveActive;
	public float speed = 6f;
	float fallSpeed;

	void Update()
	{
		CharacterController controller = GetComponent<CharacterController>();
		Vector3 direction = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
		isPlayerMoveActive = direction != Vector3.zero;
		if (isPlayerMoveActive)
			controller.Move(transform.TransformDirection(direction) * speed * Time.deltaTime);
		fallSpeed += Physics.gravity.y * Time.deltaTime;
		if (controller.Move(Vector3.up * fallSpeed * Time.deltaTime) != CollisionFlags.None)
			fallSpeed = 0f;
	}
}
