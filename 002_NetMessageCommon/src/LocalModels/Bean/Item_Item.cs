/*
 * Holds one item row: an id, a name, a type, a lifetime, a pile limit, an effect parameter array,
 * an icon resource name and a comment.
 */
namespace LocalModels.Bean
{
public class Item_Item : LocalBean
{
    public Item_Item()
    {
    }
    
    public int Id { get; private set; }
    public string ItemName { get; private set; }
    public int ItemType { get; private set; }
    public int LifeTime { get; private set; }
    public int PileLimit { get; private set; }
    public int[] EffectParams { get; private set; }
    /// <summary>
    /// IconImageRes is read as a local string like the name, and nothing here loads the resource.
    /// </summary>
    public string IconImageRes { get; private set; }
    public string Comment { get; private set; }

    /// <summary>
    /// EffectParams is the only array, and its length is whatever the file holds. This code gives
    /// no meaning to its individual entries.
    /// </summary>
    protected override bool readImpl()
    {
        this.Id = readInt();
        this.ItemName = readLocalString();
        this.ItemType = readInt();
        this.LifeTime = readInt();
        this.PileLimit = readInt();
        this.EffectParams = readIntArray();
        this.IconImageRes = readLocalString();
        this.Comment = readLocalString();
        return true;
    }

    public override LocalBean createBean()
    {
        return new Item_Item();
    }

    public override string GetFilename()
    {
        return data_file;
    }

    public static readonly string data_file = "Item_Item";
    }
}
