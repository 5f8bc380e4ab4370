/*
 * Handles the end of a round and whether the player can drive. OnPark and OnFail each stop the
 * car, replace the GUI with a result screen, mark the player as out of game, disable the steering
 * wheel and queue an interstitial ad three seconds later. Start queues the same delayed ad.
 * DisablePlayer and EnablePlayer switch input reading and the minute counter on the shared car
 * control, and GetGameReady only disables.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameManager : ALRORIOSingleton<GameManager>
{
    /// <summary>
    /// Each mask has a single bit set, for layers 8 to 15. For example, LM_PLAYER is 1 &lt;&lt; 10,
    /// which is 1024.
    /// </summary>
    public  const int LM_NGUI = 1 << 8;
    public  const int LM_MAP_FLOOR = 1 << 9;
    public const int LM_PLAYER = 1 << 10;
    public const int LM_VEHICLE = 1 << 11;
    public const int LM_MAP_OBSTACLE = 1 << 12;
    public const int LM_POWER_UP = 1 << 13;
    public  const int LM_TARGET_SPOT = 1 << 14;
    public const int LM_PLAYER_BODY = 1 << 15;

    BC _bcEndRoundCheck;
    BC _bcRoundStart;

    void Start()
    {
        StartCoroutine(showInterstitialDelayed());
    }

    IEnumerator showInterstitialDelayed()
    {
        yield return new WaitForSeconds(3);
        AdManager.I.DisplayInterstitial();
    }

    public void OnPark()
    {
        ReferenceManager.I.scoreSystem.ScoreWorkOutNew();
        P_Levels.I.OnLevelComplete();
        DisablePlayer();
        GuiManager.I.FadeOutAll();
        GuiManager.I.FadeInAShitTone(P_ScoreScreen.PT);
        ParkingChecker.I.enabled = false;
        ReferenceManager.I.player.inGame = false;
        P_Levels.I.ResetPlayer();
        P_HUD.I.steeringWheel.enabled = false;

        StartCoroutine(showInterstitialDelayed());
    }

    /// <summary>
    /// Activating the fire object also makes ParkingChecker skip its check, so a failed car cannot
    /// park afterwards.
    /// </summary>
    public void OnFail()
    {
        GameManager.I.DisablePlayer();
        GuiManager.I.FadeOutAll();
        GuiManager.I.FadeInAShitTone(P_YouLostScreen.PT);
        ReferenceManager.I.player.inGame = false;
        ReferenceManager.I.playerHealth.fire.SetActive(true);
        P_HUD.I.steeringWheel.enabled = false;

        StartCoroutine(showInterstitialDelayed());
    }

    /// <summary>
    /// Returns the index of every set bit, lowest first. For example, 1536 has bits 9 and 10 set
    /// and gives [9, 10]. Zero gives an empty list, and a negative number includes 31.
    /// </summary>
    public List<int> FromInt(int num)
    {
        List<int> layers = new List<int>();

        for (int i = 0; i < 32; i++)
        {
            if (((num >> i) & 1) == 1)
            {
                layers.Add(i);
            }
        }
        return layers;
    }

    public void GetGameReady()
    {
        DisablePlayer();
    }

    public void DisablePlayer()
    {
        // Without a car control this only logs an error, but the minute counter is still disabled.
        if (ReferenceManager.I.carControl)
            ReferenceManager.I.carControl.readUserInput = false;
        else Debug.LogError("We dont have the car control script to be able to turn it off");

        MinuteCounter.I.enabled = false;
        if (ReferenceManager.I.carControl)
            ReferenceManager.I.carControl.StopCar();
    }

    /// <summary>
    /// The car control is not null-checked here. Motor, brake and gear inputs are zeroed so no
    /// earlier input carries over.
    /// </summary>
    public void EnablePlayer()
    {
        ReferenceManager.I.carControl.readUserInput = true;
        MinuteCounter.I.enabled = true;
        ReferenceManager.I.carControl.motorInput = 0f;
        ReferenceManager.I.carControl.brakeInput = 0f;
        ReferenceManager.I.carControl.gearInput = 0;
    }
}
