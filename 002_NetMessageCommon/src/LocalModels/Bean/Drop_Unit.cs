/*
 * Holds one row of the Drop_Unit table, shaped like Drop_Pool: an id, two integer arrays and a
 * comment.
 */
namespace LocalModels.Bean
{
public class Drop_Unit : LocalBean
{
    public Drop_Unit()
    {
    }
    
    public int Id { get; private set; }
    public int[] ItemIds { get; private set; }
    public int[] ItemCounts { get; private set; }
    public string Comment { get; private set; }

    /// <summary>
    /// ItemIds and ItemCounts are read as separate arrays, so nothing here ties their lengths
    /// together.
    /// </summary>
    protected override bool readImpl()
    {
        this.Id = readInt();
        this.ItemIds = readIntArray();
        this.ItemCounts = readIntArray();
        this.Comment = readLocalString();
        return true;
    }

    public override LocalBean createBean()
    {
        return new Drop_Unit();
    }

    public override string GetFilename()
    {
        return data_file;
    }

    public static readonly string data_file = "Drop_Unit";
    }
}
