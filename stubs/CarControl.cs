// Stand-in for the vehicle-physics package's car controller, which is not rebuilt here: no wheel
// or engine is simulated; the host moves the car's Transform and sets its Rigidbody.
using UnityEngine;

public class CarControl : MonoBehaviour
{
    public bool readUserInput = true;
    public float motorInput;
    public float brakeInput;
    public int gearInput;

    /// <summary>Brings the car's Rigidbody to rest.</summary>
    public void StopCar()
    {
        rigidbody.velocity = default(Vector3);
    }
}
