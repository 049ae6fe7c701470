// Replacement for Unity's Standard Assets MouseLook: turns the object about y by the axis Mouse X.
using UnityEngine;

public class MouseLook : MonoBehaviour
{
	public float sensitivityX = 15f;

	void Update()
	{
		transform.Rotate(0, Input.GetAxis("Mouse X") * sensitivityX, 0);
	}
}
