/// <summary>
/// Records one packaging unit's folder plus flags for shared-content generation and scene status;
/// the scene flag defaults to false when omitted.
/// </summary>
public class BuildUnitInfo
{
    public string m_directory = string.Empty;
    public bool m_needGenerateCommon;
    public bool m_isScene;
    public BuildUnitInfo(string directory, bool needGenerateCommon, bool isScene = false)
    {
        m_directory = directory;
        m_needGenerateCommon = needGenerateCommon;
        m_isScene = isScene;
    }
}
