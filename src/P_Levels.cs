/*
 * Runs the level-select panel. Start gathers its LevelGui children, numbers them, records the
 * car's start position and heading, then calls GameManager.GetGameReady. LoadSelectedLevel later
 * resets the car, sets the timer, parking checker, HUD and player for CurrentLevelCnt, and fades
 * the HUD in. OnLevelComplete raises the saved unlock count and refreshes every level button.
 */
using System;
using UnityEngine;

/// <summary>
/// The level-select panel. Its LevelGui buttons are its children, named "1", "2", ...
/// </summary>
public class P_Levels : ALRORIOSingleton<P_Levels>
{
    private const string LEVEL_UNLOCKED_SAVE = "LevelUnlockedCnt";

    public int CurrentLevelCnt;

    private LevelGui[] _levelGuis;
    private Vector3 _playerStartPosition;
    private Vector3 _playerStartForward;

    public int LevelUnlockedCnt
    {
        // With nothing saved this reads 1, so level 1 is unlocked on a first run. The count lives
        // in PlayerPrefs, not in this object.
        get { return PlayerPrefs.GetInt(LEVEL_UNLOCKED_SAVE, 1); }
        set { PlayerPrefs.SetInt(LEVEL_UNLOCKED_SAVE, value); }
    }

    public LevelGui CurrentLevel
    {
        // Array.Find gives null when no level has that number, as with CurrentLevelCnt's starting
        // 0 before any level is chosen.
        get { return Array.Find(_levelGuis, levelGui => levelGui.LevelNum == CurrentLevelCnt); }
    }

    void Start()
    {
        _levelGuis = GetComponentsInChildren<LevelGui>();
        foreach (LevelGui levelGui in _levelGuis)
            levelGui.SetLevelNum();

        _playerStartPosition = ReferenceManager.I.player.transform.position;
        _playerStartForward = ReferenceManager.I.player.transform.forward;
        GameManager.I.GetGameReady();
    }

    public void UpdateAllLevelGui()
    {
        foreach (LevelGui levelGui in _levelGuis)
            levelGui.UpdateGui();
    }

    public void LoadSelectedLevel()
    {
        LevelGui level = CurrentLevel;
        ResetPlayer();
        MinuteCounter.I.TimeTaken = 0f;
        // Level 1 gives 120 seconds on Practise and 60 on Easy. Practise is the enum's zero value,
        // so it stays the choice until Easy() runs.
        MinuteCounter.I.TimeToComplete = P_Difficulty.I.SelectedDifficulty == P_Difficulty.Difficulty.Practise
            ? level.PractiseTimeToComplete
            : level.TimeToComplete;
        ParkingChecker.I.CurrentParkingRequired = level.ParkingType;
        ReferenceManager.I.playerHealth.fire.SetActive(false);
        ParkingChecker.I.enabled = true;
        P_HUD.I.steeringWheel.enabled = true;
        ReferenceManager.I.player.inGame = true;
        GuiManager.I.FadeInAShitTone(P_HUD.PT);
        GameManager.I.EnablePlayer();
    }

    /// <summary>
    /// Unlocks the level after the current one and saves it; an unlocked count already past it stays.
    /// </summary>
    public void OnLevelComplete()
    {
        // With 2 unlocked, finishing level 1 leaves 2 and finishing level 2 saves 3. A replay
        // never lowers the count.
        if (LevelUnlockedCnt <= CurrentLevelCnt)
            LevelUnlockedCnt = CurrentLevelCnt + 1;
        UpdateAllLevelGui();
    }

    /// <summary>
    /// Puts the car back where it stood at scene start, at rest.
    /// </summary>
    public void ResetPlayer()
    {
        ReferenceManager.I.player.transform.position = _playerStartPosition;
        ReferenceManager.I.player.transform.forward = _playerStartForward;
        ReferenceManager.I.carControl.StopCar();
    }
}
