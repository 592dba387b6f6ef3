/*
 * Holds one short row that ties an id to a WinGold amount and a DropPoolId, read as three integers
 * in that order.
 */
namespace LocalModels.Bean
{
public class GameConfig_Drop : LocalBean
{
    public GameConfig_Drop()
    {
    }
    
    public int Id { get; private set; }
    public int WinGold { get; private set; }
    public int DropPoolId { get; private set; }

    protected override bool readImpl()
    {
        this.Id = readInt();
        this.WinGold = readInt();
        this.DropPoolId = readInt();
        return true;
    }

    public override LocalBean createBean()
    {
        return new GameConfig_Drop();
    }

    /// <summary>
    /// Returns the shared static name, so every instance reports the same file.
    /// </summary>
    public override string GetFilename()
    {
        return data_file;
    }

    public static readonly string data_file = "GameConfig_Drop";
    }
}
