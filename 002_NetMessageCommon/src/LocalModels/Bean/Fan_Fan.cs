/*
 * Holds one scoring-hand row: an id, a name, a description, an integer Fan value and six integer
 * arrays, three about the hand and three about captured cards. The setters are private, so only
 * readImpl assigns these properties.
 */
namespace LocalModels.Bean
{
public class Fan_Fan : LocalBean
{
    public Fan_Fan()
    {
    }
    
    public int Id { get; private set; }
    public string Name { get; private set; }
    public string Description { get; private set; }
    public int Fan { get; private set; }
    public int[] CampInHandCountList { get; private set; }
    public int[] ClassInHandCountList { get; private set; }
    public int[] CardInHandList { get; private set; }
    public int[] CampInCaptureCountList { get; private set; }
    public int[] ClassInCaptureCountList { get; private set; }
    public int[] CardInCaptureList { get; private set; }

    /// <summary>
    /// Ten reads run in a fixed sequence, with the three Hand arrays before the three Capture
    /// arrays. Inserting a field anywhere shifts everything after it.
    /// </summary>
    protected override bool readImpl()
    {
        this.Id = readInt();
        this.Name = readLocalString();
        this.Description = readLocalString();
        this.Fan = readInt();
        this.CampInHandCountList = readIntArray();
        this.ClassInHandCountList = readIntArray();
        this.CardInHandList = readIntArray();
        this.CampInCaptureCountList = readIntArray();
        this.ClassInCaptureCountList = readIntArray();
        this.CardInCaptureList = readIntArray();
        return true;
    }

    public override LocalBean createBean()
    {
        return new Fan_Fan();
    }

    public override string GetFilename()
    {
        return data_file;
    }

    public static readonly string data_file = "Fan_Fan";
    }
}
