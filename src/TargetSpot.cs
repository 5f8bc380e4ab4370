/// <summary>
/// Its transform is the parking spot.
/// </summary>
public class TargetSpot : ALRORIOSingleton<TargetSpot>
{
}
