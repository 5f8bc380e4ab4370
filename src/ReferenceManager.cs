/// <summary>
/// Singleton holding the car's scripts and the score system, filled in by GameScene.Load.
/// </summary>
public class ReferenceManager : ALRORIOSingleton<ReferenceManager>
{
    public ScoreSystem scoreSystem;
    public Player player;
    public PlayerHealth playerHealth;
    public CarControl carControl;
}
