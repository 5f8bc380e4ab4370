/// <summary>
/// Holds the chosen difficulty, which is Practise until Easy() runs; LoadSelectedLevel reads it for
/// the time limit.
/// </summary>
public class P_Difficulty : ALRORIOSingleton<P_Difficulty>
{
    public Difficulty SelectedDifficulty;

    public void Easy()
    {
        SelectedDifficulty = Difficulty.Easy;
    }

    public enum Difficulty
    {
        Practise, Easy
    }
}
