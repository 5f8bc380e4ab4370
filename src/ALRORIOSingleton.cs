using UnityEngine;

public class ALRORIOSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    /// <summary>
    /// The instance in the scene, set in Awake. A script that overrides Awake must call base.Awake().
    /// </summary>
    public static T I;

    protected virtual void Awake()
    {
        I = this as T;
    }
}
