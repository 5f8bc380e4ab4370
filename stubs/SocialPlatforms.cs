// Stand-in for Unity's UnityEngine.SocialPlatforms namespace, which PushNotificationManager imports
// and does not use.
namespace UnityEngine.SocialPlatforms
{
}
