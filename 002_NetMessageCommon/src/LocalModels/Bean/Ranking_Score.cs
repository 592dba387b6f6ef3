/*
 * Holds one ranking grade row: an id, a grade, a minimum score, a position, a head icon id, a
 * title and a reward. All are integers except Title.
 */
namespace LocalModels.Bean
{
public class Ranking_Score : LocalBean
{
    public Ranking_Score()
    {
    }
    
    public int Id { get; private set; }
    public int Grade { get; private set; }
    /// <summary>
    /// ScoreMin is a raw threshold. This code neither sorts rows by it nor checks that grades rise
    /// with it.
    /// </summary>
    public int ScoreMin { get; private set; }
    public int Position { get; private set; }
    public int HeadIconId { get; private set; }
    public string Title { get; private set; }
    public int Reward { get; private set; }

    protected override bool readImpl()
    {
        this.Id = readInt();
        this.Grade = readInt();
        this.ScoreMin = readInt();
        this.Position = readInt();
        this.HeadIconId = readInt();
        this.Title = readLocalString();
        this.Reward = readInt();
        return true;
    }

    public override LocalBean createBean()
    {
        return new Ranking_Score();
    }

    public override string GetFilename()
    {
        return data_file;
    }

    public static readonly string data_file = "Ranking_Score";
    }
}
