/*
 * Shows a loading screen with a progress-bar animation, a random hint line and a hidden long-press
 * button that toggles the debug GUI. Any code can open or close it by dispatching
 * OPEN_LOADING_MODULE with a bool, and the login panel opens it directly after a successful login.
 */
using System;
using UnityEngine;
using LocalModels.Bean;
using LocalModels;
using System.Collections.Generic;
using GameLogic;
using NetMessageCommon;
using ViewModules;
using UnityEngine.UI;

// 加载界面
public class LoadingPanelViewModule: ViewModule
{
    protected Animation m_animation = null;
    private GameObject m_HintArea = null;
    private GameObject m_logoOnline;

    public LoadingPanelViewModule()
    {
    
    }
    public override string OnGetModuleName()
    {
        return ViewModuleName.LoadingPanelViewModule;
    }
    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
        eventSystem.subscribeEvent(EventID.OPEN_LOADING_MODULE, this);
    }
    public override void OnHandleEvent(EventObject eventObject)
    {
        switch (eventObject.m_eventId)
        {
            case EventID.OPEN_LOADING_MODULE:
                // The event data must be a boxed bool, otherwise the cast throws; true opens this
                // module and false closes it.
                bool show = (bool) eventObject.m_eventData;
                if(show)
                {
                    OpenThisViewModule();
                }   
                else
                {
                     CloseThisViewModule();
                }
                    
                break;
        }
    }
    public override GameObject OnCreate()
    {
        UnityEngine.Object LoadingPanelPrefab = ResourcesManager.Load("UI/LoadingPanel", typeof (GameObject));
        GameObject newLoadingPanel = (GameObject) GameObject.Instantiate (LoadingPanelPrefab);
        Dictionary<string, GameObject> allcontrollers = ViewTools.collectAllGameObjects (newLoadingPanel);

        m_animation = allcontrollers["PG_ProcessBar"].GetComponent<Animation>();
        m_HintArea = allcontrollers["PG_HintArea"];

        this.m_logoOnline = allcontrollers["PG_LogoOnline"];
        
        // 开启GUI
        var openDebugGUIButton = allcontrollers["PG_OpenDebugGUIBtn"].GetComponent<LongPressedButton>();
        openDebugGUIButton.SetLongPressTime(3);
        
        ViewTools.subscribeLongPressedButtonLongPressedEvent(allcontrollers["PG_OpenDebugGUIBtn"], 
            OnOpenDebugGUIButtonClick);

        return newLoadingPanel;
    }

    public override void OnOpen()
    {
        // The progress animation replays only when the manager already reports this module as
        // opened.
        bool isOpened = Singleton<ViewModuleManager>.getSingleton().isOpened(OnGetModuleName());
        if (isOpened)
        {
            m_animation.Play(m_animation.clip.name);
        }

        // Picks a hint by number; for example, id 3 reads the LoadingHint_3 entry from the
        // simplified Chinese local strings.
        int id = RandomUtil.Random(1, GameConstant.LOADING_TIPS_COUNT); //随机加载一条 文字
        Text text_c_value = m_HintArea.GetComponent<Text>();
        string value =(string)(LocalModelManager.Instance.GetLocalString_ChineseSimpleModelInstance().GetElementById("LoadingHint_"+id).Value);
        text_c_value.text = value;
    }

    /// <summary>
    /// Stops the bar, closes the module and cancels any pending invoke of this method so it does
    /// not fire again.
    /// </summary>
    protected void showProcessEnd()
    {
        m_animation.Stop();

        CloseThisViewModule();

        CancelInvoke("showProcessEnd");
    }

    public override void OnClose()
    {
        // Only in online-player games does closing dispatch SYSTEMNOTIFICATION_REFRESH; other game
        // types skip it.
        if ( GameUtil.getGameDataModule().GameType == GameType.PlayerPlayer )
        {
           GameUtil.DispatchEvent ( EventID.SYSTEMNOTIFICATION_REFRESH, null );
        }
        m_animation.Stop();
        m_animation = null;
        m_logoOnline = null;
        m_HintArea = null;
    }

    public override void OnRefresh()
    {
        return;
    }


    public override void ClearAll()
    {
    
    }
    
    public void OnOpenDebugGUIButtonClick()
    {
        GameSetting.getSingleton().OpenDebugGUI = !GameSetting.getSingleton().OpenDebugGUI;
    }
}
