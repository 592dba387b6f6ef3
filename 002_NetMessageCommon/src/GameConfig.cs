/*
 * Holds the client's settings (the config, version-list and server-list addresses for three
 * environments, log level, frame rate, audio factors, table count and debug flags) and persists
 * them as XML. Saving serializes the shared Singleton<GameConfig> instance to a file under
 * GameUtil.getExtendDataPath(). Loading goes the other way: it deserializes into a fresh object,
 * then init copies that object's fields into the shared instance. Because of that, a setting
 * survives a reload only if init copies it.
 */
using UnityEngine;
using System.Security;

public class GameConfig
{
    public static GameConfig Instance
    {
        get { return Singleton<GameConfig>.getSingleton(); }
    }

    public static GameConfig getSingleton()
    {
        return Singleton<GameConfig>.getSingleton();
    }

    public int GameConfigId = 0;

    public bool DebugDealerForceOn = false;

    public bool AutoSelectTable = false;

    /// <summary>
    /// Local settings file name. It has no setter and init does not copy it, so it keeps this value
    /// after a load.
    /// </summary>
    private string m_configFileName = "gameconfig.xml";
    public string ConfigFileName {
        get { return m_configFileName; }
    }

    /// <summary>
    /// Name used only by GetGameConfigFilePathRemote; nothing else in this class reads it.
    /// </summary>
    private string m_configFileNameRemote = "gameconfig_remote.xml";
    public string ConfigFileNameRemote {
        get { return m_configFileNameRemote; }
    }

    private string _GameConfigUrl = "https://live.game.example:8443/gameconfig.xml";
    public string GameConfigUrl
    {
        get { return _GameConfigUrl; }
        set { _GameConfigUrl = value; }
    }

    private string _VersionListConfigUrl = "https://live.game.example:8443/VersionListConfig.xml";
    public string VersionListConfigUrl
    {
        get { return _VersionListConfigUrl; }
        set { _VersionListConfigUrl = value; }
    }

    private string _ServerListUrl = "https://live.game.example:8443/ServerListConfig.xml";
    public string ServerListUrl
    {
        get { return _ServerListUrl; }
        set { _ServerListUrl = value; }
    }

    private string _ServerListUrlDev = "https://dev.game.example:8443/ServerListConfig.xml";
    public string ServerListUrlDev
    {
        get { return _ServerListUrlDev; }
        set { _ServerListUrlDev = value; }
    }

    private string _ServerListUrlDebug = "https://debug.game.example:8443/ServerListConfig.xml";
    public string ServerListUrlDebug
    {
        get { return _ServerListUrlDebug; }
        set { _ServerListUrlDebug = value; }
    }

    private NetMessageCommon.LogLevel _LogLevel = NetMessageCommon.LogLevel.Info;
    public NetMessageCommon.LogLevel LogLevel
    {
        get { return _LogLevel; }
        set { _LogLevel = value; }
    }

    public int GameTableCount = 100;

    public bool TestEnabled = true;
    
    public int TargetFrameRate = 30;

    public float DefaultAudioEffectFactor = 1.0f;
    
    public float BackgroundMusicFactor = 1.0f;

    public GameConfig()
    {
        
    }

    /// <summary>
    /// Copies every setting from obj into this instance, one assignment per field; the two file
    /// names are left alone. A new field must get a line here and in ToString, or a loaded value is
    /// silently dropped and the default stays.
    /// </summary>
    public void init(GameConfig obj)
    {
        GameConfigUrl = obj.GameConfigUrl;
        VersionListConfigUrl = obj.VersionListConfigUrl;
        ServerListUrl = obj.ServerListUrl;
        ServerListUrlDev = obj.ServerListUrlDev;
        ServerListUrlDebug = obj.ServerListUrlDebug;

        TestEnabled = obj.TestEnabled;
        DebugDealerForceOn = obj.DebugDealerForceOn;
        TargetFrameRate = obj.TargetFrameRate;
        AutoSelectTable = obj.AutoSelectTable;
        
        LogLevel = obj.LogLevel;

        GameConfigId = obj.GameConfigId;
        
        DefaultAudioEffectFactor = obj.DefaultAudioEffectFactor;
        BackgroundMusicFactor = obj.BackgroundMusicFactor;

        GameTableCount = obj.GameTableCount;
    }

    /// <summary>
    /// Produces one indented "name = value" line per setting for logging, in roughly the order init
    /// copies them.
    /// </summary>
    public override string ToString()
    {
        string result = "GameConfig : \n";
        result += "  GameConfigUrl = " + GameConfigUrl + "\n";
        result += "  VersionListConfigUrl = " + VersionListConfigUrl + "\n";
        result += "  ServerListUrl = " + ServerListUrl + "\n";
        result += "  ServerListUrlDev = " + ServerListUrlDev + "\n";
        result += "  ServerListUrlDebug = " + ServerListUrlDebug + "\n";

        result += "  TestEnabled = " + TestEnabled + "\n";
        result += "  DebugDealerForceOn = " + DebugDealerForceOn + "\n";
        result += "  TargetFrameRate = " + TargetFrameRate + "\n";
        result += "  AutoSelectTable = " + AutoSelectTable + "\n";
        result += "  LogLevel = " + LogLevel + "\n";
        result += "  GameConfigId = " + GameConfigId + "\n";
        result += "  GameTableCount = " + GameTableCount + "\n";
        result += "  DefaultAudioEffectFactor = " + DefaultAudioEffectFactor + "\n";
        result += "  BackgroundMusicFactor = " + BackgroundMusicFactor + "\n";

        return result;
    }

    /// <summary>
    /// Serializes the shared instance rather than this, so calling it on any other GameConfig still
    /// writes the shared instance's state to the default path.
    /// </summary>
    public void saveGameConfig()
    {
        byte[] saveData = XmlUtil.serializeObject(Singleton<GameConfig>.getSingleton());
        FileUtil.saveFile(GetGameConfigFilePath(), saveData);
    }

    /// <summary>
    /// A null filePath falls back to the default local path. When LoadFile returns null, nothing
    /// changes and the current values stay. Otherwise the deserialized copy is only a carrier: init
    /// copies its fields into the shared instance and the copy is discarded.
    /// </summary>
    public void loadGameConfig(string filePath = null)
    {
        if (filePath == null) {
            filePath = GetGameConfigFilePath();
        }
        
        byte[] saveData = FileUtil.LoadFile(filePath, false);
        if (saveData != null) {
            GameConfig game = (GameConfig)XmlUtil.deserializeObject(typeof(GameConfig), saveData);
            Singleton<GameConfig>.getSingleton().init(game);
        }
    }

    /// <summary>
    /// Joins the data directory and the file name with "/", so a data path "D" gives
    /// "D/gameconfig.xml".
    /// </summary>
    public string GetGameConfigFilePath() {
        return GameUtil.getExtendDataPath() + "/" + ConfigFileName;
    }

    public string GetGameConfigFilePathRemote() {
        return GameUtil.getExtendDataPath() + "/" + ConfigFileNameRemote;
    }
}
