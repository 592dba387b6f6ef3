/*
 * Settings panel with music and sound-effect toggles, back and mask buttons that close it, quit or
 * logout, suggestion, discussion and evaluation buttons, four link buttons, and a long-press
 * button that flips the debug GUI setting. OnCreate instantiates the prefab on every call and
 * wires each button by child name. OnRefresh and both audio toggles call toggleButtonStatus, which
 * decides which buttons show from the current volumes, the version config matched to
 * GameVersion.Version, the sale channel proxy and the runtime platform. Volumes are read from and
 * written to AudioEffectManager, so the panel keeps no setting of its own.
 */
using UnityEngine;
using System.Collections.Generic;
using GameLogic;
using UnityEngine.UI;
using NetMessageCommon;
using ServerCommon;

internal class SettingPanelViewModule : ViewModule
{
	/// <summary>
	/// Name-to-object map of the instantiated prefab, filled in OnCreate; OnClose does not clear
	/// it.
	/// </summary>
	private Dictionary<string,GameObject> allGameObjects;
	
	protected GameObject m_BGMusicBtn_ON;
	protected GameObject m_BGMusicBtn_OFF;
	protected GameObject m_SoundBtn_ON;
	protected GameObject m_SoundBtn_OFF;
	protected GameObject m_BackBtn;
	protected GameObject m_Mask;
	protected GameObject m_QuitBtn;
    protected GameObject m_LogoutBtn;
    protected GameObject m_evaluateBtn;
    protected GameObject m_discussBtn;
    protected GameObject m_PG_LinkPanel;
	
	public SettingPanelViewModule()
		:base()
	{
		
	}
	
	public override string OnGetModuleName()
	{
		return ViewModuleName.SettingPanelViewModule;
	}
	
	public override void OnSubscribeEvents(EventSystem eventSystem)
	{
	}
	
	public override void OnHandleEvent(EventObject eventObject)
	{
	}
	
	// OVERRIDES
	public override GameObject OnCreate()
	{
		// A new instance is created on every OnCreate; there is no root field to reuse.
		Object resource = ResourcesManager.Load("UI/SettingPanel", typeof(GameObject), false);
		GameObject rootPanel = (GameObject)Instantiate(resource);
		allGameObjects = ViewTools.collectAllGameObjects(rootPanel);
		
		m_BGMusicBtn_ON = allGameObjects["PG_BGMusicSwitchBtn_ON"];
		m_BGMusicBtn_OFF = allGameObjects["PG_BGMusicSwitchBtn_OFF"];
		m_SoundBtn_ON = allGameObjects["PG_SoundSwitchBtn_ON"];
		m_SoundBtn_OFF = allGameObjects["PG_SoundSwitchBtn_OFF"];
		m_BackBtn = allGameObjects["PG_BackBtn"];
		m_Mask = allGameObjects["PG_mask"];
		m_QuitBtn = allGameObjects["PG_QuitBtn"];
        m_LogoutBtn = allGameObjects["PG_Logout"];
        m_evaluateBtn = allGameObjects["PG_EvaluateBtn"];
        m_discussBtn = allGameObjects["PG_DiscussBtn"];
        m_PG_LinkPanel = allGameObjects["PG_LinkPanel"];

		ViewTools.subscribeButtonEvent(m_BackBtn, onReturnButtonClick, true);
		ViewTools.subscribeButtonEvent(m_BGMusicBtn_ON, onBGMusicBtnClick, true);
		ViewTools.subscribeButtonEvent(m_BGMusicBtn_OFF, onBGMusicBtnClick, true);
		ViewTools.subscribeButtonEvent(m_SoundBtn_ON, onSoundBtnClick, true);
		ViewTools.subscribeButtonEvent(m_SoundBtn_OFF, onSoundBtnClick, true);
		ViewTools.subscribeButtonEvent(m_QuitBtn, OnQuitButtonClick, true);
        ViewTools.subscribeButtonEvent(m_LogoutBtn, OnLogoutButtonClick, true);
        ViewTools.subscribeButtonEvent(m_evaluateBtn, OnEvaluateButtonClick, true);
		// The mask shares the back handler, so tapping it closes the panel the same way.
		ViewTools.subscribeButtonEvent(m_Mask, onReturnButtonClick, true);
		ViewTools.subscribeButtonEvent(allGameObjects["PG_SuggestBtn"], OnSuggestButtonClick, true);
        ViewTools.subscribeButtonEvent(m_discussBtn, OnDiscussButtonClick, true);

        // The hold time is set before subscribing to the long-press event, which is the only
        // handler wired to this button.
        allGameObjects["PG_OpenDebugGUIBtn"].GetComponent<LongPressedButton>().SetLongPressTime(3.0f);
        ViewTools.subscribeLongPressedButtonLongPressedEvent(allGameObjects["PG_OpenDebugGUIBtn"], OnOpenDebugGUIButtonClick);
        // 加载超链接按钮
        GameUtil.InitSchemeButton(allGameObjects["PG_QQGroupButton"], "LoginPanel_QQGroupButton");
        GameUtil.InitSchemeButton(allGameObjects["PG_QQButton"], "LoginPanel_QQButton");
        GameUtil.InitSchemeButton(allGameObjects["PG_EmailButton"], "LoginPanel_EmailButton");
        GameUtil.InitSchemeButton(allGameObjects["PG_TelButton"], "LoginPanel_TelButton");

		return rootPanel;
	}
	
	public override void OnOpen()
	{			
		Refresh();
	}
	
	public override void OnClose()
	{
		m_BGMusicBtn_ON = null;
		m_BGMusicBtn_OFF = null;
		m_SoundBtn_ON = null;
		m_SoundBtn_OFF = null;
		m_BackBtn = null;
		m_Mask = null;
		m_QuitBtn = null;
        m_LogoutBtn = null;
        m_evaluateBtn = null;
        m_discussBtn = null;
        m_PG_LinkPanel = null;
	}
	
	private void toggleButtonStatus()
	{
		//bg music switcher
		float musicVolume = Singleton<AudioEffectManager>.getSingleton().GetAudioEffectVolume(AudioEffectType.BackgroundMusic);
		// Buttons show inversely to volume: above 0 shows the OFF object, 0 or below shows the ON
		// object.
		if (musicVolume > 0)
		{
			m_BGMusicBtn_OFF.SetActive(true);
			m_BGMusicBtn_ON.SetActive(false);
		}
		else
		{
			m_BGMusicBtn_OFF.SetActive(false);
			m_BGMusicBtn_ON.SetActive(true);
		}
		//sound effect switcher
		float soundEffectVolume = Singleton<AudioEffectManager>.getSingleton().GetAudioEffectVolume(AudioEffectType.DefaultAudioEffect);
		if (soundEffectVolume > 0)
		{
			m_SoundBtn_OFF.SetActive(true);
			m_SoundBtn_ON.SetActive(false);
		}
		else
		{
			m_SoundBtn_OFF.SetActive(false);
			m_SoundBtn_ON.SetActive(true);
		}

        // discuss and evaluate.
        VersionConfig _config = Singleton<VersionListConfig>.getSingleton().MatchVersionConfig(GameVersion.Version);
        // With no config for this version both buttons are hidden; otherwise each shows only when
        // its URL is non-empty.
        if (_config != null)
        {
            if (string.IsNullOrEmpty(_config.GetDiscussUrl()))
            {
                m_discussBtn.SetActive(false);
            }
            else
            {
                m_discussBtn.SetActive(true);
            }

            if (string.IsNullOrEmpty(_config.GetEvaluateUrl()))
            {
                m_evaluateBtn.SetActive(false);
            }
            else
            {
                m_evaluateBtn.SetActive(true);
            }
        }
        else
        {
            m_evaluateBtn.SetActive(false);
            m_discussBtn.SetActive(false);
        }

        SaleChannelConfig _saleChannerConfig = Singleton<SaleChannelConfig>.getSingleton();
        // This check runs last, so for these two channel strings it overrides the link-button
        // choices above, hiding evaluate and discuss even when URLs exist. OnLogoutButtonClick
        // compares only the first string.
        if(ShopChannelType.SCT_TORRETOR.ToString().Equals(_saleChannerConfig.SaleChannelProxy)
            || "SCT_TORRETOR_DEBUG".Equals(_saleChannerConfig.SaleChannelProxy))
        {
			m_LogoutBtn.SetActive(true);
			m_QuitBtn.SetActive(false);
			m_PG_LinkPanel.SetActive(false);
            m_evaluateBtn.SetActive(false);
            m_discussBtn.SetActive(false);
        }
        else
        {
            //安卓推出游戏按钮
            m_QuitBtn.SetActive(Application.platform != RuntimePlatform.IPhonePlayer
                && Application.platform != RuntimePlatform.WindowsEditor);
            // Reads activeInHierarchy of the quit button set just above, which also needs its
            // parents active. With parents active: Windows editor hides quit and shows logout;
            // other non-iPhone platforms show quit and hide logout; iPhone hides both.
            m_LogoutBtn.SetActive(!m_QuitBtn.activeInHierarchy && Application.platform != RuntimePlatform.IPhonePlayer);
			m_PG_LinkPanel.SetActive(true);
        }
	}
	
	public override void OnRefresh()
	{
		toggleButtonStatus();
	}
	
	public override void ClearAll()
	{
	}
		
	public void onReturnButtonClick()
	{
		GameUtil.PlaySound("UI/U02_anniu", false);
		CloseThisViewModule();
	}
	
	public void onBGMusicBtnClick()
	{
		GameUtil.PlaySound("UI/A14_shezhi1", false);
		float musicVolume = Singleton<AudioEffectManager>.getSingleton().GetAudioEffectVolume(AudioEffectType.BackgroundMusic);
		// Switches between 0 and full volume 1; any earlier volume above 0 is muted and is not
		// restored.
		if (musicVolume > 0)
		{
			Singleton<AudioEffectManager>.getSingleton().SetAudioEffectVolume(AudioEffectType.BackgroundMusic, 0);
		}
		else
		{
			Singleton<AudioEffectManager>.getSingleton().SetAudioEffectVolume(AudioEffectType.BackgroundMusic, 1);
		}
		
		toggleButtonStatus();
	}
	
	public void onSoundBtnClick()
	{
		GameUtil.PlaySound("UI/A14_shezhi1", false);
		float soundEffectVolume = Singleton<AudioEffectManager>.getSingleton().GetAudioEffectVolume(AudioEffectType.DefaultAudioEffect);
		if (soundEffectVolume > 0)
		{
			// The toggle reads only the default effect volume but sets every effect through
			// SetAllAudioEffect.
			Singleton<AudioEffectManager>.getSingleton().SetAllAudioEffect(0.0f);
		}
		else
		{
			Singleton<AudioEffectManager>.getSingleton().SetAllAudioEffect(1.0f);
		}
		
		toggleButtonStatus();
	}

    public void OnLogoutButtonClick()
    {
        LogUtil.Info("Reset Game");
        SaleChannelConfig _saleChannerConfig = Singleton<SaleChannelConfig>.getSingleton();
        // Only the SCT_TORRETOR channel dispatches an event with null data; every other channel
        // calls ResetAll on FiveGameApp.
        if (ShopChannelType.SCT_TORRETOR.ToString().Equals(_saleChannerConfig.SaleChannelProxy))
        {
            GameUtil.DispatchEvent(32828, null);
        }
        else
        {
            Singleton<FiveGameApp>.getSingleton().ResetAll();
        }
    }
	
	public void OnQuitButtonClick()
	{
        LogUtil.Info("Quit Game");
        Application.Quit();
	}
	
	public void OnSuggestButtonClick()
	{
		Singleton<ViewModuleManager>.getSingleton().openView(ViewModuleName.SuggestionPanelViewModule);
	}

    public void OnDiscussButtonClick()
    {
        // The config is looked up again on each click; toggleButtonStatus shows this button only
        // when the config exists and its URL is non-empty.
        VersionConfig _config = Singleton<VersionListConfig>.getSingleton().MatchVersionConfig(GameVersion.Version);

        Application.OpenURL(_config.GetDiscussUrl());
    }

    public void OnEvaluateButtonClick()
    {
        VersionConfig _config = Singleton<VersionListConfig>.getSingleton().MatchVersionConfig(GameVersion.Version);

        Application.OpenURL(_config.GetEvaluateUrl());
    }

    public void OnOpenDebugGUIButtonClick()
    {
        // Each long press flips the flag, so a second long press sets it back.
        Singleton<GameSetting>.getSingleton().OpenDebugGUI = !Singleton<GameSetting>.getSingleton().OpenDebugGUI;
    }
}
