// Replacement for Unity's Standard Assets FirstPersonControl: the game only turns it on.
using UnityEngine;

public class FirstPersonControl : MonoBehaviour
{
}
