/*
 * Only on Android, Start gets the static instance of a Java GcmController class and logs any
 * UnityException. LoadGame ignores its argument and loads the PreLoader scene.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class PushNotificationManager : MonoBehaviour
{
    void Start()
    {
        if (Application.platform != RuntimePlatform.Android)
            return;
        try
        {
            using (AndroidJavaClass obj = new AndroidJavaClass("com.example.push_notification.GcmController"))
            {
                obj.CallStatic<AndroidJavaObject>("instance");
            }
        } catch (UnityException e)
        {
            Debug.LogError(e);
        }
    }

    void Update()
    {

    }

    public void LoadGame(string parameter)
    {
        Debug.Log("Loading GAME started from android");
        Application.LoadLevel("PreLoader");
    }
}
