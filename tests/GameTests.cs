/*
 * Drives the whole game under xUnit on the stub engine. The constructor clears saved prefs and the
 * platform. Load builds the scene and runs one frame, so every script has had Awake and Start.
 * Each test then advances 0.1-second frames, sends NGUI click messages, moves the car or raises
 * Chartboost callbacks by hand, and checks the singletons, panels and PlayerPrefs.
 */
using System;
using System.IO;
using System.Linq;
using ChartboostSDK;
using UnityEngine;
using Xunit;

// The engine's state is static and shared, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    private const float FRAME = 0.1f;

    /// <summary>
    /// xUnit builds a new instance for each test, so this resets the static prefs and platform that
    /// an earlier test may have changed.
    /// </summary>
    public GameTests()
    {
        PlayerPrefs.DeleteAll();
        Application.platform = RuntimePlatform.LinuxPlayer;
    }

    private static void Load(string url = "")
    {
        Application.absoluteURL = url;
        GameScene.Load();
        Host.Frame(FRAME);
    }

    private static void Run(float seconds)
    {
        for (float time = 0; time < seconds; time += FRAME)
            Host.Frame(FRAME);
    }

    private static LevelGui Level(int levelNum)
    {
        // Indexes by levelNum - 1, relying on the levels coming back in the order GameScene
        // created them.
        return P_Levels.I.GetComponentsInChildren<LevelGui>()[levelNum - 1];
    }

    private static void Click(int levelNum)
    {
        // The message reaches the button's LevelButtonMessage.OnClick, which calls whatever
        // single-click action was put there. The following frame runs the updates that the click
        // sets off.
        Level(levelNum).GetComponentInChildren<LevelButtonMessage>().gameObject.SendMessage("OnClick");
        Host.Frame(FRAME);
    }

    private static void MoveCarToSpot()
    {
        ReferenceManager.I.player.transform.position = TargetSpot.I.transform.position;
        Host.Frame(FRAME);
    }

    private static void AssertOnlyShown(Component screen)
    {
        // Passes only when exactly this one panel is reported active.
        Assert.Equal(new[] { screen.GetComponent<UIPanel>() }, GuiManager.I.GetActiveUIPanels());
    }

    [Fact]
    public void SceneStart_ShowsSavedButtonsAndWaitsForALevel_ThenAnInterstitialAt3Seconds()
    {
        // Saved before Load, so at start the level buttons read two stars for level 1 and two
        // unlocked levels.
        PlayerPrefs.SetInt("LevelStars1", 2);
        PlayerPrefs.SetInt("LevelUnlockedCnt", 2);
        Load();
        Assert.Equal("1", Level(1).GetComponentInChildren<UILabel>().text);
        Assert.Equal(2, Level(1).Stars);
        Assert.True(Level(2).GetComponentInChildren<UIImageButton>().isEnabled);
        Assert.False(Level(3).GetComponentInChildren<UIImageButton>().isEnabled);
        Assert.False(ReferenceManager.I.carControl.readUserInput || MinuteCounter.I.enabled);
        // After 2.8 seconds of frames no ad shows, and after 3.2 one does, which pins the
        // interstitial to about 3 seconds after load.
        Run(2.8f);
        Assert.False(AdManager.I.isInterstitialActive);
        Run(0.4f);
        Assert.True(AdManager.I.isInterstitialActive);
    }

    [Fact]
    public void ChoosingALevel_FadesThePanelsAndStartsItsRoundOnEasy()
    {
        PlayerPrefs.SetInt("LevelUnlockedCnt", 2);
        Load();
        // Double-clicking level 2 is expected to choose Easy directly, so its 45-second limit
        // applies rather than practise's 90.
        Level(2).GetComponentInChildren<LevelButtonMessage>().gameObject.SendMessage("OnDoubleClick");
        Run(0.5f);
        Assert.Equal(2, P_Levels.I.CurrentLevelCnt);
        Assert.Equal(P_Difficulty.Difficulty.Easy, P_Difficulty.I.SelectedDifficulty);
        AssertOnlyShown(P_HUD.I);
        Assert.Equal(45f, MinuteCounter.I.TimeToComplete);
        Assert.True(MinuteCounter.I.enabled && ParkingChecker.I.enabled && P_HUD.I.steeringWheel.enabled);
        Assert.True(ReferenceManager.I.player.inGame);
    }

    [Fact]
    public void Parking_ScoresUnlocksShowsTheScoreScreenAndAnInterstitial()
    {
        Load();
        Run(3.5f);
        // The start-up ad is closed through its callback, as Example.Main does, before level 1 is
        // clicked.
        Chartboost.didCloseInterstitial(CBLocation.Default);
        Click(1);
        MoveCarToSpot();
        Assert.False(ParkingChecker.I.enabled || P_HUD.I.steeringWheel.enabled);
        Assert.Equal(3, PlayerPrefs.GetInt("LevelStars1", 0));
        Assert.Equal(2, P_Levels.I.LevelUnlockedCnt);
        Assert.False(ReferenceManager.I.carControl.readUserInput || ReferenceManager.I.player.inGame);
        // The car is back at the origin, the start position that ResetPlayer restores after the
        // round.
        Assert.Equal(new Vector3(), ReferenceManager.I.player.transform.position);
        Run(0.5f);
        AssertOnlyShown(P_ScoreScreen.PT);
        Assert.False(AdManager.I.isInterstitialActive);
        // The next interstitial comes within the following three seconds, but not in the first
        // half second.
        Run(3f);
        Assert.True(AdManager.I.isInterstitialActive);
    }

    private static bool Parks(float offset, Vector3 forward, float speed)
    {
        Load();
        Click(1);
        Transform car = ReferenceManager.I.player.transform;
        car.position = TargetSpot.I.transform.position;
        // Transform.position is a field in this engine, so its x can be shifted in place to stand
        // the car beside the spot.
        car.position.x += offset;
        car.forward = forward;
        car.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, speed);
        // One frame lets ParkingChecker judge the pose. A successful park shows as the checker
        // having disabled itself.
        Host.Frame(FRAME);
        return !ParkingChecker.I.enabled;
    }

    [Fact]
    public void Parking_NeedsTheSpotItsHeadingEitherWayAndRest()
    {
        Vector3 ahead = new Vector3(0, 0, 1);
        // At 2.4 units off the car parks and at 2.6 it does not, so the allowed distance lies
        // between them.
        Assert.True(Parks(2.4f, ahead, 0));
        Assert.False(Parks(2.6f, ahead, 0));
        // (0.29, 0, 1) is about 16.2 degrees off the spot's heading and fails. (0.18, 0, -1) is
        // about 10.2 degrees off its reverse and parks. A speed of 1.5 fails even on the spot.
        Assert.False(Parks(0, new Vector3(0.29f, 0, 1), 0));
        Assert.True(Parks(0, new Vector3(0.18f, 0, -1), 0));
        Assert.False(Parks(0, ahead, 1.5f));
    }

    [Fact]
    public void Practise_UsesItsTimeAndShowsItsTextWithoutFinishingTheRound()
    {
        Load();
        Click(1);
        // Practise is chosen after the click and the level is loaded again, so the timer takes
        // level 1's doubled 120 seconds.
        P_Difficulty.I.SelectedDifficulty = P_Difficulty.Difficulty.Practise;
        P_Levels.I.LoadSelectedLevel();
        Assert.Equal(120f, MinuteCounter.I.TimeToComplete);
        MoveCarToSpot();
        Assert.Equal("You parked now try the real thing", MinuteCounter.I.timerLabel.text);
        Assert.True(ParkingChecker.I.enabled);
        Assert.Equal(1, P_Levels.I.LevelUnlockedCnt);
    }

    [Fact]
    public void RunningOutOfTime_LosesTheRound_AndNothingParksWhileTheFireIsOn()
    {
        Load();
        Click(1);
        // Just under 60 seconds in, less than one second remains, and the int cast truncates it to
        // 0, so the label shows 0:00 before the round is lost.
        Run(59f);
        Assert.Equal("0:00", MinuteCounter.I.timerLabel.text);
        Assert.False(ReferenceManager.I.playerHealth.fire.activeSelf);
        Run(1f);
        Assert.True(ReferenceManager.I.playerHealth.fire.activeSelf);
        Assert.False(MinuteCounter.I.enabled || ReferenceManager.I.carControl.readUserInput);
        Assert.False(ReferenceManager.I.player.inGame || P_HUD.I.steeringWheel.enabled);
        // After the loss, reaching the spot neither unlocks a level nor shows the score screen.
        MoveCarToSpot();
        Run(0.5f);
        AssertOnlyShown(P_YouLostScreen.PT);
        Assert.Equal(1, P_Levels.I.LevelUnlockedCnt);
        Click(1);
        Assert.False(ReferenceManager.I.playerHealth.fire.activeSelf);
    }

    private static int PlayRound(float seconds)
    {
        // Each round's time also counts the click's and the parking's frames. Against level 1's
        // 40- and 20-second star marks, 50 gives 1 star, 30 gives 2 and 10 gives 3.
        Click(1);
        Run(seconds);
        MoveCarToSpot();
        return Level(1).Stars;
    }

    [Fact]
    public void CompletingALevel_GivesStarsByTimeTakenKeepsTheBest_AndUnlocksTheNextLevelOnce()
    {
        Load();
        Assert.False(Level(2).GetComponentInChildren<UIImageButton>().isEnabled);
        Assert.Equal(1, PlayRound(50f));
        Assert.True(Level(2).GetComponentInChildren<UIImageButton>().isEnabled);
        Assert.Equal(2, PlayRound(30f));
        Assert.Equal(2, PlayRound(50f));
        Assert.Equal(2, PlayerPrefs.GetInt("LevelStars1", 0));
        Assert.Equal(3, PlayRound(10f));
        // Four completions of level 1 still unlock only level 2.
        Assert.Equal(2, P_Levels.I.LevelUnlockedCnt);
    }

    [Fact]
    public void InterstitialEnd_RestoresThePanelsOfItsStart_AndTheInPlayIconDoesNothingWithoutAnAd()
    {
        Load();
        AdManager.I.ShowInterstitialAd();
        Action[] ends =
        {
            () => Chartboost.didFailToLoadInterstitial(CBLocation.Default, CBImpressionError.NoAdFound),
            () => Chartboost.didDismissInterstitial(CBLocation.Default),
            () => Chartboost.didCloseInterstitial(CBLocation.Default),
            () => Chartboost.didClickInterstitial(CBLocation.Default)
        };
        // Each of the four callbacks must end the ad and put back the level-select panel that was
        // shown when the ad began, even though the HUD was made active meanwhile.
        foreach (Action end in ends)
        {
            GuiManager.I.SetActiveUIPanels(new[] { P_HUD.I.GetComponent<UIPanel>() });
            Assert.True(AdManager.I.isInterstitialActive);
            end();
            Assert.False(AdManager.I.isInterstitialActive);
            AssertOnlyShown(P_Levels.I);
            // Marks an ad active again, so the next callback has one to end.
            AdManager.I.isInterstitialActive = true;
        }
        // A touch inside the in-play icon's 64-pixel inset, with no ad showing, must pass through
        // a frame without an exception.
        Input.touches = new[] { new Touch { position = new Vector2 { x = 10, y = 10 }, phase = TouchPhase.Began } };
        Host.Frame(FRAME);
    }

    [Fact]
    public void GoBack_RestoresTheLastSavedPanels_AndDoesNothingWithAnEmptyStack()
    {
        Load();
        // Going back with nothing saved comes first and must not throw.
        GuiManager.I.GoBack();
        GuiManager.I.PanelsToGoBackToLater(P_Levels.I.GetComponent<PanelTween>());
        GuiManager.I.FadeOutAShitTone(P_Levels.I.GetComponent<PanelTween>());
        GuiManager.I.FadeInAShitTone(P_Difficulty.I.GetComponent<PanelTween>());
        Run(0.5f);
        AssertOnlyShown(P_Difficulty.I);
        GuiManager.I.GoBack();
        Run(0.5f);
        AssertOnlyShown(P_Levels.I);
        Assert.Empty(GuiManager.I.LastWindows);
    }

    private static string[] LinksOpened(string url)
    {
        Load(url);
        LinkManager links = LinkManager.I;
        Action[] clicks =
        {
            links.ClickedLoadingScreen, links.MoreGames, links.Preloader, links.ClickedLogo,
            links.ClickedFaceBook, links.ClickedTwitter, links.Y8
        };
        return clicks.Select(click =>
        {
            Application.openedURL = null;
            click();
            // Substring(19) drops GameScene's 19-character site prefix and leaves the link's name;
            // a dash marks a click that opened nothing.
            return Application.openedURL == null ? "-" : Application.openedURL.Substring(19);
        }).ToArray();
    }

    [Fact]
    public void Links_OpenTheirAddressesButForTheHostsTheirChecksName()
    {
        // On an unlisted host every link opens. Each of the other hosts drops a different set of
        // links and shows or hides its logos.
        Assert.Equal("loading more-games preloader logo facebook twitter y8",
            string.Join(" ", LinksOpened("http://games.example.org/park")));
        Assert.False(LinkManager.I.y8.activeSelf);
        Assert.Equal("- more-games - - - - y8", string.Join(" ", LinksOpened("http://bratalin.com/park")));
        Assert.True(LinkManager.I.BratalinLogos.All(logo => logo.activeSelf));
        Assert.Equal("loading more-games - - - - y8",
            string.Join(" ", LinksOpened("https://www.flashgamelicense.com/view/park")));
        Assert.DoesNotContain(LinkManager.I.BratalinLogos, logo => logo.activeSelf);
        LinksOpened("http://www.y8.com/games/park");
        Assert.True(LinkManager.I.y8.activeSelf);
    }

    [Fact]
    public void PushLoadGame_LoadsThePreLoaderAndUnloadsTheScene()
    {
        Load();
        ReferenceManager.I.GetComponent<PushNotificationManager>().LoadGame("");
        Assert.Equal("PreLoader", Application.loadedLevelName);
        Assert.Null(Chartboost.didDisplayInterstitial);
    }

    [Fact]
    public void PushStart_OnAndroidWithNoJavaVm_LogsTheErrorAndTheGameGoesOn()
    {
        Application.platform = RuntimePlatform.Android;
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        // Console output is captured because Debug.LogError writes there. The stub's Java classes
        // throw, yet the game still reaches its 3-second ad.
        Console.SetOut(log);
        Load();
        Run(3.5f);
        Console.SetOut(console);
        Assert.Contains("Error: UnityEngine.UnityException", log.ToString());
        Assert.True(AdManager.I.isInterstitialActive);
    }

    [Fact]
    public void PlayerControl_ZeroesInputsOnEnableAndStopsTheCarOnDisable_AndFromIntDecodesLayers()
    {
        Load();
        CarControl carControl = ReferenceManager.I.carControl;
        // gearInput is an int, so the chain assigns 1 to it and then 1f to the two float inputs.
        carControl.motorInput = carControl.brakeInput = carControl.gearInput = 1;
        GameManager.I.EnablePlayer();
        Assert.True(carControl.readUserInput && MinuteCounter.I.enabled);
        Assert.Equal(0f, carControl.motorInput + carControl.brakeInput + carControl.gearInput);
        carControl.rigidbody.velocity = new Vector3(0, 0, 5);
        GameManager.I.DisablePlayer();
        Assert.False(carControl.readUserInput || MinuteCounter.I.enabled);
        Assert.Equal(0f, carControl.rigidbody.velocity.magnitude);
        // The mask of the player and vehicle constants decodes to bits 10 and 11. 0 gives none,
        // and -1, with all bits set, gives all 32.
        Assert.Equal(new[] { 10, 11 }, GameManager.I.FromInt(GameManager.LM_PLAYER | GameManager.LM_VEHICLE));
        Assert.Empty(GameManager.I.FromInt(0));
        Assert.Equal(Enumerable.Range(0, 32), GameManager.I.FromInt(-1));
    }
}
