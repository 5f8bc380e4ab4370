using UnityEngine;

public class MinuteCounter : ALRORIOSingleton<MinuteCounter>
{
    public UILabel timerLabel;

    /// <summary>
    /// Set by P_Levels.LoadSelectedLevel when a round starts.
    /// </summary>
    public float TimeToComplete;
    public float TimeTaken;

    void Update()
    {
        TimeTaken += Time.deltaTime;
        int secondsLeft = (int)(TimeToComplete - TimeTaken);
        timerLabel.text = string.Format("{0}:{1:00}", secondsLeft / 60, secondsLeft % 60);
        // OnFail disables this counter, so it is called once.
        if (TimeTaken >= TimeToComplete)
            GameManager.I.OnFail();
    }
}
