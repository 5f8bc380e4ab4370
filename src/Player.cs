using UnityEngine;

/// <summary>
/// Sits on the car beside its Rigidbody and CarControl.
/// </summary>
public class Player : MonoBehaviour
{
    public bool inGame;
}
