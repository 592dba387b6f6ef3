/*
 * Shows the client and server versions with a download address, and opens that address in the
 * system browser on request. InitDownloadUrl must run after the version list config has loaded: it
 * finds the config for the running version and stores its download address in m_url. Refresh shows
 * m_url, or the built-in default when m_url is null or empty.
 */
using System.Collections.Generic;
using GameLogic;
using NetMessageCommon;
using UnityEngine.UI;
using UnityEngine;

public class DownloadClientPanelViewModule : ViewModule
{
	public string m_url;
	public string m_clientVersion;
    public string m_serverVersion;

	private Text m_textUrl;
	private Text m_textClientVersion;
    private Text m_textServerVersion;
    private Text m_showInfoText;

    /// <summary>
    /// Fallback address, shown while no matching version config has set m_url.
    /// </summary>
    public string m_defaultUrl = "http://www.sample-game.example/download.html";
	public override string OnGetModuleName()
	{ 
		return ViewModuleName.DownloadClientPanelViewModule;
	}
	
	public override void OnSubscribeEvents(EventSystem eventSystem)
	{

    }
	
	public override void OnHandleEvent(EventObject eventObject)
	{
        
    }

    public override GameObject OnCreate()
    {
        UnityEngine.Object obj = ResourcesManager.Load("UI/DownloadClientPanel",typeof(GameObject),false);
        GameObject panelRoot = (GameObject)GameObject.Instantiate(obj);
        Dictionary<string, GameObject> allGameObjects = ViewTools.collectAllGameObjects(panelRoot);
        m_textUrl = allGameObjects["PG_UrlText"].GetComponent<Text>();
        m_textClientVersion = allGameObjects["PG_ClientVersionText"].GetComponent<Text>();
        m_textServerVersion = allGameObjects["PG_ServerVersionText"].GetComponent<Text>();
        m_showInfoText = allGameObjects["PG_ShowInfo"].GetComponent<Text>();


        ViewTools.subscribeButtonEvent(allGameObjects["PG_DownloadButton"], OnButtonDownload);
        return panelRoot;
    }

    public override void OnOpen()
    {
        Refresh();
    }

    public override void OnClose()
    {
        m_textUrl = null;
        m_textClientVersion = null;
        m_textServerVersion = null;
    }
	
    public void OnButtonDownload()
    {
        LogUtil.Info("OnButtonDownload() " + m_textUrl.text);
        // The address is read from the displayed text, so it is whatever the last refresh put
        // there.
        Application.OpenURL(m_textUrl.text);
    }

    public override void OnRefresh()
    {
        // Example: before InitDownloadUrl has found a match, m_url is null, so the default
        // appears.
        if (!string.IsNullOrEmpty(m_url))
        {
			m_textUrl.text = m_url;
		}
        else
        {
            m_textUrl.text = m_defaultUrl;
		}
		
		// The version strings come from the public fields, which the caller sets before opening.
		m_textClientVersion.text = m_clientVersion;
        m_textServerVersion.text = m_serverVersion;

        m_showInfoText.text = GameUtil.GetLocalString("GameVersionUpInfo");

    }

    public void onButtonClose()
    {
        GameUtil.PlaySound("UI/U02_anniu");
        CloseThisViewModule();
    }
    public override void ClearAll()
	{
	}
	
    /// <summary>
    /// 下载地址 需要等版本配置初始化完成
    /// </summary>
	public void InitDownloadUrl()
	{
		// An empty version list means the config has not loaded yet. The method returns with m_url
		// unchanged, so it has to be called again later.
		if (Singleton<ServerCommon.VersionListConfig>.getSingleton().VersionConfigs.Count == 0)
		{
            LogUtil.Warning("InitDownloadUrl() wait VersionListConfig inited.");
            return;
		}
        ServerCommon.VersionConfig vc = Singleton<ServerCommon.VersionListConfig>.getSingleton().MatchVersionConfig(GameVersion.Version);
        // Without a match m_url keeps its earlier value, and the refresh falls back to the default
        // while it is still empty.
        if (vc != null)
        {
            m_url = vc.GetDownloadUrl();
            LogUtil.Warning("InitDownloadUrl. " + m_url);
        }
    }
}
