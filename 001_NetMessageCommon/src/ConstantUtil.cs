/// <summary>
/// Shared integer constants; IntInvalid (-1) marks unset positions and context marks.
/// </summary>
public class ConstantUtil
{
    public static readonly int IntInvalid = -1;
    public static readonly int IntZero = 0;
}
