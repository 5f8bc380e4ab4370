/// <summary>
/// Declares a class with no members or behaviour.
/// </summary>
public class BC
{
}
