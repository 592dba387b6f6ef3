/*
 * Holds client settings (debug GUI switches, on-screen logging, game server domain and port, saved
 * account name and password) and stores them as XML in the extended data folder. LoadGameSetting
 * reads the file and copies its values into the Singleton<GameSetting> instance through Init,
 * which also logs each value with the password masked. SaveGameSetting writes that same singleton
 * back to the file.
 */
using Core;

public class GameSetting
{
    public static GameSetting Instance
    {
        get { return Singleton<GameSetting>.getSingleton(); }
    }

    public static GameSetting getSingleton()
    {
        return Singleton<GameSetting>.getSingleton();
    }

    public GameSetting()
    {

    }

    /// <summary>
    /// Fixed file name with no setter; GetGameSettingFilePath appends it to the extended data path.
    /// </summary>
    private string m_configFileName = "gamesetting.xml";
    private bool m_showDebugGUI; //显示调试功能 
    private bool m_openDebugGUI; //默认打开调试按钮 
    private bool m_log2Screen;
    private string m_gameServerDomain;  //网站域名 
    private int m_gameServerPort;
    private string m_userName;   //账户名 
    private string m_password;   //密码 

    public string ConfigFileName
    {
        get
        {
            return this.m_configFileName;
        }
    }

    public bool ShowDebugGUI  
    {
        get
        {
            return this.m_showDebugGUI;
        }
        set
        {
            this.m_showDebugGUI = value;
        }
    }

    public bool OpenDebugGUI  
    {
        get
        {
            return this.m_openDebugGUI;
        }
        set
        {
            this.m_openDebugGUI = value;
        }
    }

    public bool Log2Screen  
    {
        get
        {
            return this.m_log2Screen;
        }
        set
        {
            this.m_log2Screen = value;
        }
    }

    /// <summary>
    /// 网站域名 
    /// </summary>
    public string GameServerDomain 
    {
        get
        {
            return this.m_gameServerDomain;
        }
        set
        {
            this.m_gameServerDomain = value;
        }
    }

    public int GameServerPort
    {
        get
        {
            return m_gameServerPort;
        }
        set
        {
            m_gameServerPort = value;
        }
    }
    /// <summary>
    /// 账户名 
    /// </summary>
    public string UserName
    {
        get
        {
            return m_userName;
        }
        set
        {
            m_userName = value;
        }
    }


    /// <summary>
    /// 密码 
    /// </summary>
    public string Password
    {
        get
        {
            return m_password;
        }
        set
        {
            m_password = value;
        }
    }


    /// <summary>
    /// Copies every setting except the file name from obj into this object, then logs them. The
    /// password is logged as an empty string when null or empty and as six asterisks otherwise, so
    /// its length is not shown.
    /// </summary>
    public void Init(GameSetting obj)
    {
        GameServerDomain = obj.GameServerDomain;
        GameServerPort = obj.GameServerPort;
        ShowDebugGUI = obj.ShowDebugGUI;
        OpenDebugGUI = obj.OpenDebugGUI;
        Log2Screen = obj.Log2Screen;
        UserName = obj.UserName;
        Password = obj.Password;

        LogUtilServer.All.Info("GameSetting : ");
        LogUtilServer.All.Info("  GameServerDomain = " + GameServerDomain);
        LogUtilServer.All.Info("  GameServerPort = " + GameServerPort);
        LogUtilServer.All.Info("  ShowDebugGUI = " + ShowDebugGUI);
        LogUtilServer.All.Info("  OpenDebugGUI = " + OpenDebugGUI);
        LogUtilServer.All.Info("  Log2Screen = " + Log2Screen);
        LogUtilServer.All.Info("  UserName = " + UserName);
        LogUtilServer.All.Info("  Password = " + (string.IsNullOrEmpty(Password) ? "" : "******"));
    }

    /// <summary>
    /// Serializes the singleton rather than this object, so calling it on another instance still
    /// saves the shared settings.
    /// </summary>
    public void SaveGameSetting()
    {
        byte[] buffer = XmlUtil.serializeObject(Singleton<GameSetting>.getSingleton());
        FileUtil.saveFile(GetGameSettingFilePath(), buffer);
    }


    public void LoadGameSetting()
    {
        string gameSettingFilePath = GetGameSettingFilePath();
        byte[] buffer = FileUtil.LoadFile(gameSettingFilePath, false);
        // A null buffer leaves the singleton untouched, so it keeps whatever values it already
        // has.
        if (buffer != null)
        {
            // The file is read into a separate object and copied in through Init, rather than
            // replacing the singleton itself.
            GameSetting obj = (GameSetting)XmlUtil.deserializeObject(typeof(GameSetting), buffer);
            Singleton<GameSetting>.getSingleton().Init(obj);
            LogUtilServer.GameLogic.Info("load " + ConfigFileName + ".xml from " + gameSettingFilePath);
        }
    }

    /// <summary>
    /// For example, an extended data path of /data gives /data/gamesetting.xml.
    /// </summary>
    public string GetGameSettingFilePath()
    {
        return GameUtil.getExtendDataPath() + "/" + ConfigFileName;
    }
}
