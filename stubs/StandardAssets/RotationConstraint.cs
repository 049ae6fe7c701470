// Replacement for Unity's Standard Assets RotationConstraint: the game only names its type.
using UnityEngine;

public class RotationConstraint : MonoBehaviour
{
}
