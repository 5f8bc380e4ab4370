using System;
using ChartboostSDK;
using UnityEngine;

/// <summary>
/// Plays one round as a player would, doing the host's part. The page address is the optional
/// argument. What the game prints comes from the scripts' own Debug.Log.
/// </summary>
public static class Example
{
    private const float FRAME = 0.1f;

    public static void Main(string[] args)
    {
        if (args.Length > 0)
            Application.absoluteURL = args[0];
        GameScene.Load();
        Run(3.5f);
        Console.WriteLine("The player closes the ad and clicks level 1.");
        Chartboost.didCloseInterstitial(CBLocation.Default);
        P_Levels.I.GetComponentInChildren<LevelButtonMessage>().gameObject.SendMessage("OnClick");
        Run(25f);
        Console.WriteLine("After " + MinuteCounter.I.timerLabel.text + " left, the car stops on the spot.");
        ReferenceManager.I.player.transform.position = TargetSpot.I.transform.position;
        Run(3.5f);
        Console.WriteLine("Stars for level 1: " + P_Levels.I.CurrentLevel.Stars);
        Console.WriteLine("Levels unlocked: " + P_Levels.I.LevelUnlockedCnt);
    }

    private static void Run(float seconds)
    {
        for (float time = 0; time < seconds; time += FRAME)
            Host.Frame(FRAME);
    }
}
