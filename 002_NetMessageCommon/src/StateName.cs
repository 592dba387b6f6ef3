/// <summary>
/// Fixed names returned by each state's OnGetName.
/// </summary>
public class StateName
{
    public static readonly string InLoginState = "InLoginState";
    public static readonly string InHallState = "InHallState";
    public static readonly string InGameState = "InGameState";
}
