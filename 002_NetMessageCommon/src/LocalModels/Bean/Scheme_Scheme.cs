/*
 * Holds one deep-link row keyed by a string Id rather than an int, with display text and a
 * separate scheme string for iOS, Android and PC.
 */
namespace LocalModels.Bean
{
public class Scheme_Scheme : LocalBean
{
    public Scheme_Scheme()
    {
    }
    
    public string Id { get; private set; }
    public string ShowString { get; private set; }
    public string SchemeIOS { get; private set; }
    public string SchemeAndroid { get; private set; }
    public string SchemePC { get; private set; }

    /// <summary>
    /// All five fields are strings, so every read uses readLocalString in declaration order.
    /// </summary>
    protected override bool readImpl()
    {
        this.Id = readLocalString();
        this.ShowString = readLocalString();
        this.SchemeIOS = readLocalString();
        this.SchemeAndroid = readLocalString();
        this.SchemePC = readLocalString();
        return true;
    }

    public override LocalBean createBean()
    {
        return new Scheme_Scheme();
    }

    public override string GetFilename()
    {
        return data_file;
    }

    public static readonly string data_file = "Scheme_Scheme";
    }
}
