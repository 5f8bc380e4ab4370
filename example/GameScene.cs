/*
 * Builds the game scene in code after unloading the previous one. One Managers object carries the
 * manager scripts, the car carries its physics, control and health scripts, and a TargetSpot marks
 * where to park. Every UI panel hangs under the GUI manager's CameraContainer, and only level
 * select is shown. Nothing runs here: the next Host.Frame gives each script Awake and Start in the
 * order it was added, and later updates keep that order.
 */
using UnityEngine;

/// <summary>
/// The game scene as the Unity scene would hold it, laid out in code: the host's part, since no
/// engine loads scenes here. Objects without art are plain GameObjects.
/// </summary>
public static class GameScene
{
    public static void Load()
    {
        // Loading first sends OnDisable to the earlier scene's running scripts, marks its objects
        // destroyed and drops its coroutines, so a second Load starts empty. Static singleton
        // fields still name the old objects until the next frame's Awake.
        Application.LoadLevel("Game");

        GameObject managers = new GameObject("Managers");
        managers.AddComponent<GameManager>();
        AdManager adManager = managers.AddComponent<AdManager>();
        adManager.inPlayIcon = new GameObject("InPlayIcon");
        // The inset covers pixels 0 to 63 on each axis, because Rect.Contains excludes the far
        // edges. A touch at (10, 10) hits the icon and one at (64, 0) misses it.
        adManager.inPlayIcon.AddComponent<GUITexture>().pixelInset = new Rect(0, 0, 64, 64);
        adManager.inPlayText = new GameObject("InPlayText");
        GuiManager guiManager = managers.AddComponent<GuiManager>();
        guiManager.CameraContainer = new GameObject("CameraContainer");
        LinkManager linkManager = managers.AddComponent<LinkManager>();
        linkManager.y8 = new GameObject("Y8");
        linkManager.BratalinLogos = new[] { new GameObject("Logo"), new GameObject("LoadingLogo") };
        // Each address is this prefix plus a short name, and the tests strip the prefix's 19
        // characters to compare only the name.
        const string site = "http://example.com/";
        linkManager.MoreGamesURLios = site + "more-games";
        linkManager.PreloaderURL = site + "preloader";
        linkManager.LogoURL = site + "logo";
        linkManager.LoadingScreenURL = site + "loading";
        linkManager.FaceBookURL = site + "facebook";
        linkManager.TwitterURL = site + "twitter";
        linkManager.Y8URL = site + "y8";
        // The counter updates before the checker, so practise's text stays on the label.
        MinuteCounter minuteCounter = managers.AddComponent<MinuteCounter>();
        managers.AddComponent<ParkingChecker>();
        ReferenceManager references = managers.AddComponent<ReferenceManager>();
        references.scoreSystem = managers.AddComponent<ScoreSystem>();
        managers.AddComponent<PushNotificationManager>();

        GameObject car = new GameObject("Car");
        references.player = car.AddComponent<Player>();
        car.AddComponent<Rigidbody>();
        references.carControl = car.AddComponent<CarControl>();
        references.playerHealth = car.AddComponent<PlayerHealth>();
        references.playerHealth.fire = Child("Fire", car);
        references.playerHealth.fire.SetActive(false);

        // The spot sits at (4, 0, 12) and faces the default forward (0, 0, 1). The car stays at
        // the origin, which P_Levels records as its start.
        new GameObject("TargetSpot").AddComponent<TargetSpot>().transform.position = new Vector3(4, 0, 12);

        GameObject levelSelect = Panel("LevelSelect", guiManager.CameraContainer, true);
        levelSelect.AddComponent<P_Levels>();
        Level(levelSelect, "1", 60);
        Level(levelSelect, "2", 45);
        Level(levelSelect, "3", 30);
        Panel("Difficulty", guiManager.CameraContainer, false).AddComponent<P_Difficulty>();
        GameObject hud = Panel("HUD", guiManager.CameraContainer, false);
        hud.AddComponent<P_HUD>().steeringWheel = Child("SteeringWheel", hud).AddComponent<UISprite>();
        minuteCounter.timerLabel = Child("Timer", hud).AddComponent<UILabel>();
        Panel("ScoreScreen", guiManager.CameraContainer, false).AddComponent<P_ScoreScreen>();
        Panel("LostScreen", guiManager.CameraContainer, false).AddComponent<P_YouLostScreen>();
    }

    private static GameObject Child(string name, GameObject parent)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }

    /// <summary>
    /// A hidden panel gets both enabled false and alpha 0, so FadePanelIn starts it from
    /// transparent. Every panel gets a PanelTween, which P_HUD, P_ScoreScreen and P_YouLostScreen
    /// look up in Awake.
    /// </summary>
    private static GameObject Panel(string name, GameObject cameraContainer, bool shown)
    {
        GameObject panel = Child(name, cameraContainer);
        UIPanel uiPanel = panel.AddComponent<UIPanel>();
        uiPanel.enabled = shown;
        uiPanel.alpha = shown ? 1f : 0f;
        panel.AddComponent<PanelTween>();
        return panel;
    }

    // Practise takes twice the time; three stars take a third of it, two stars two thirds.
    private static void Level(GameObject levelSelect, string name, float timeToComplete)
    {
        GameObject level = Child(name, levelSelect);
        GameObject button = Child("Button", level);
        button.AddComponent<UIImageButton>();
        button.AddComponent<LevelButtonMessage>();
        Child("Label", level).AddComponent<UILabel>();
        LevelGui levelGui = level.AddComponent<LevelGui>();
        levelGui.TimeToComplete = timeToComplete;
        levelGui.PractiseTimeToComplete = timeToComplete * 2;
        // Level 1's 60 seconds give 120 for practise, 40 for two stars and 20 for three. Level 3's
        // 30 give 60, 20 and 10.
        levelGui.Star2Time = timeToComplete * 2 / 3;
        levelGui.Star3Time = timeToComplete / 3;
    }
}
