using UnityEngine;

public class ScoreSystem : MonoBehaviour
{
    /// <summary>
    /// Gives the current level 3 stars when the time taken is at most its Star3Time, 2 at most
    /// Star2Time, else 1. The level keeps its best; LevelGui.UpdateGui saves it.
    /// </summary>
    public void ScoreWorkOutNew()
    {
        LevelGui level = P_Levels.I.CurrentLevel;
        float timeTaken = MinuteCounter.I.TimeTaken;
        int stars = timeTaken <= level.Star3Time ? 3 : timeTaken <= level.Star2Time ? 2 : 1;
        if (stars > level.Stars)
            level.Stars = stars;
    }
}
