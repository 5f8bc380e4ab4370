using UnityEngine;

public class PlayerHealth : MonoBehaviour
{
    /// <summary>
    /// Inactive until a round is lost.
    /// </summary>
    public GameObject fire;
}
