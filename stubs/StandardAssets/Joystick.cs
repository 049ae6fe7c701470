// Replacement for Unity's Standard Assets Joystick: tells whether a touch lies inside its screen rect.
using UnityEngine;

public class Joystick : MonoBehaviour
{
	public static bool isPlayerMoveActive;
	public Rect touchZone;

	void Update()
	{
		isPlayerMoveActive = false;
		for (int i = 0; i < Input.touchCount; i++)
			if (touchZone.Contains(Input.GetTouch(i).position))
				isPlayerMoveActive = true;
	}
}
