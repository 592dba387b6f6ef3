/*
 * Holds one shop package row: a description, a shop type, a price stored as two integer arrays of
 * attribute keys and values, a grade limit, item id and count arrays, image and text fields, and a
 * comment. readImpl reads them in declaration order.
 */
namespace LocalModels.Bean
{
public class Shop_SalePackage : LocalBean
{
    public Shop_SalePackage()
    {
    }
    
    public int Id { get; private set; }
    public string Desc { get; private set; }
    public int ShopType { get; private set; }
    public int[] PayPlayerAttributeKeys { get; private set; }
    public int[] PayPlayerAttributeValues { get; private set; }
    public int PlayerGradeLimit { get; private set; }
    public int[] ItemId { get; private set; }
    public int[] ItemCount { get; private set; }
    /// <summary>
    /// IconId is a string despite its Id suffix, and it is read with readLocalString.
    /// </summary>
    public string IconId { get; private set; }
    public string TipsImage { get; private set; }
    public string ItemShowText { get; private set; }
    public string Comment { get; private set; }

    /// <summary>
    /// Each key/value pair and id/count pair is read as two independent arrays, so this code does
    /// not require equal lengths.
    /// </summary>
    protected override bool readImpl()
    {
        this.Id = readInt();
        this.Desc = readLocalString();
        this.ShopType = readInt();
        this.PayPlayerAttributeKeys = readIntArray();
        this.PayPlayerAttributeValues = readIntArray();
        this.PlayerGradeLimit = readInt();
        this.ItemId = readIntArray();
        this.ItemCount = readIntArray();
        this.IconId = readLocalString();
        this.TipsImage = readLocalString();
        this.ItemShowText = readLocalString();
        this.Comment = readLocalString();
        return true;
    }

    public override LocalBean createBean()
    {
        return new Shop_SalePackage();
    }

    public override string GetFilename()
    {
        return data_file;
    }

    public static readonly string data_file = "Shop_SalePackage";
    }
}
