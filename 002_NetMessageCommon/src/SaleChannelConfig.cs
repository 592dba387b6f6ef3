/*
 * The sale channel this build is for, read from StreamingAssets/SaleChannelConfig.xml:
 * <SaleChannelConfig>
 *   <SaleChannel>SCT_XIAO_MI</SaleChannel>
 *   <SaleChannelProxy>SCT_TORRETOR</SaleChannelProxy>
 * </SaleChannelConfig>
 * An element left out keeps its value (null), so the default channel config is used.
 */
using System.IO;
using System.Xml;

public class SaleChannelConfig
{
    public static readonly string DEFAULT_CHANNEL = "default";
    public static readonly string CONFIG_FILE_NAME = "SaleChannelConfig.xml";

    public static SaleChannelConfig Instance
    {
        get { return Singleton<SaleChannelConfig>.getSingleton(); }
    }

    public static SaleChannelConfig getSingleton()
    {
        return Singleton<SaleChannelConfig>.getSingleton();
    }

    private string m_saleChannel = null;
    public string SaleChannel
    {
        get { return m_saleChannel; }
    }

    private string m_saleChannelProxy = null;
    public string SaleChannelProxy
    {
        get { return m_saleChannelProxy; }
    }

    private bool m_loadCompleted = false;
    public bool LoadCompleted
    {
        get { return m_loadCompleted; }
        set { m_loadCompleted = value; }
    }

    /// <summary>
    /// The file name under StreamingAssets.
    /// </summary>
    public string GetConfigFilePath()
    {
        return CONFIG_FILE_NAME;
    }

    public void Load(byte[] bytes)
    {
        XmlDocument xmldoc = new XmlDocument();
        xmldoc.XmlResolver = null;
        xmldoc.Load(new MemoryStream(bytes));
        foreach (XmlNode node in xmldoc.DocumentElement.ChildNodes)
        {
            if (node.Name.Equals("SaleChannel"))
            {
                m_saleChannel = node.InnerText.Trim();
            }
            else if (node.Name.Equals("SaleChannelProxy"))
            {
                m_saleChannelProxy = node.InnerText.Trim();
            }
        }
    }
}
