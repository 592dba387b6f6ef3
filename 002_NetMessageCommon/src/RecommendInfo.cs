/// <summary>
/// The red-dot count shown for one kind of recommendation.
/// </summary>
public class RecommendInfo
{
    public RecommendType type;
    public int count = 0;
}
