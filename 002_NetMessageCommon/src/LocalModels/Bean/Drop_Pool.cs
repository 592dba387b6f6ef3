/*
 * Holds one row of the Drop_Pool table: an id, two integer arrays and a comment, all assigned by
 * readImpl from the file named in data_file.
 */
namespace LocalModels.Bean
{
public class Drop_Pool : LocalBean
{
    public Drop_Pool()
    {
    }
    
    public int Id { get; private set; }
    public int[] UnitIds { get; private set; }
    public int[] Weights { get; private set; }
    public string Comment { get; private set; }

    /// <summary>
    /// The assignment order must match the field order in the data, because swapping two reads
    /// would shift every later value.
    /// </summary>
    protected override bool readImpl()
    {
        this.Id = readInt();
        this.UnitIds = readIntArray();
        this.Weights = readIntArray();
        this.Comment = readLocalString();
        return true;
    }

    public override LocalBean createBean()
    {
        return new Drop_Pool();
    }

    public override string GetFilename()
    {
        return data_file;
    }

    public static readonly string data_file = "Drop_Pool";
    }
}
