/*
 * Runs the hall's top bar: settings, return, guide and head-icon buttons, a title image, and an
 * embedded resources bar for battle value, gold and diamond. OnCreate builds the UI and the
 * ResourcesTopbarPanel once. OnRefresh then decides what is visible from two inputs: the version
 * config's low-key flag and the view manager's stack of opened views. Gold-change events play
 * short rise effects before refreshing, and a one-second Invoke hides each effect again.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using NetMessageCommon;
using ViewModules.ViewCommon;

public class TopBarOfHallViewModule : GameControllerModule.ViewModule
{   
    // **************** 成員 ******************        
    protected GameObject m_panelRoot;
    private GameObject m_UpSettingBtn;
    public  GameObject m_ReturnBtn;
    private GameObject m_BackofReturn;
    private GameObject m_HeadIconImage;
    private GameObject m_TitleImage;
    private GameObject m_GuideBtn;

    /// <summary>
    /// Resources bar built under the anchor child in OnCreate; OnRefresh switches its three entries
    /// on or off.
    /// </summary>
    private ResourcesTopbarPanel m_resourcesTopbarPanel;

    /// <summary>
    /// Static handle to the instance, assigned in Start.
    /// </summary>
    public static TopBarOfHallViewModule _Instance;

    // ***************** 方法 **********************                        
    void Start()
    {
        _Instance = this;
    }
    void Update () 
    {
    }

    public void onOpen()
    {
    }
    
    public void onClose()
    {
        // Not an override; when it is called it releases the resources bar, and the null check
        // skips the destroy on a repeat call.
        m_panelRoot = null;
        if (m_resourcesTopbarPanel != null)
        {
            m_resourcesTopbarPanel.Destory();
            m_resourcesTopbarPanel = null;
        }
    }
    
    public override UnityEngine.GameObject OnCreate()
    {
        m_panelRoot = Object.Instantiate(ResourcesManager.Load("UI/TopBarOfHallPanel", 
                                                                typeof(GameObject), 
                                                                false)) as GameObject;
        
        Dictionary<string, GameObject> allGameObjects = ViewTools.collectAllGameObjects(m_panelRoot);
                
        m_UpSettingBtn = allGameObjects["PG_UpSettingBtn"];
        m_ReturnBtn = allGameObjects["PG_ReturnBtn"];
        m_BackofReturn = allGameObjects["PG_BackofReturn"];
        m_HeadIconImage = allGameObjects["PG_HeadIcon"];
        m_TitleImage = allGameObjects["PG_TitleImage"];
        m_GuideBtn = allGameObjects["PG_GuideBtn"];

        GameObject resourcesTopbarPanelAnchor = allGameObjects["PG_ResourcesTopbarPanelAnchor"];
        m_resourcesTopbarPanel = new ResourcesTopbarPanel();
        Object resourcesTopbarPanelRes = ResourcesManager.Load("UI/Component/ResourcesTopbarPanel", typeof(GameObject), false);
        m_resourcesTopbarPanel.Create(resourcesTopbarPanelAnchor, resourcesTopbarPanelRes, 0);

        ViewTools.subscribeButtonEvent(m_UpSettingBtn, OnButtonShowSetting);       
        ViewTools.subscribeButtonEvent(m_ReturnBtn, OnButtonReturnBack);
        ViewTools.subscribeButtonEvent(m_GuideBtn, OnButtonMatchGameGuide);
        ViewTools.subscribeButtonEvent(m_HeadIconImage, OnButtonHeadIcon);

        return m_panelRoot;
    }

    public override void OnOpen()
    {
        ServerCommon.VersionConfig versionConfig = Singleton<ServerCommon.VersionListConfig>.getSingleton().MatchVersionConfig(GameVersion.Version);
        // The chat groups panel opens with the bar unless a version config exists and sets the
        // low-key flag; a missing config counts as not low-key.
        if (versionConfig == null || !versionConfig.GetLowKeyForYingyongbao())
        {
            Singleton<ViewModuleManager>.getSingleton().openView(ViewModuleName.ChatGroupsPanelViewModule);
        }

        // Both rise effects start hidden, which also covers any effect left active when OnClose
        // cancelled its pending hide call.
        UIEffectManager.GetUIEffect("PG_GoldUpUIEffect").SetActive(false);
        UIEffectManager.GetUIEffect("PG_FoodUpUIEffect").SetActive(false);

        Refresh();
    }

    public override void OnClose()
    {
        // CancelInvoke with no argument drops every pending Invoke on this object, including the
        // one-second effect hides.
        ClearAll();
        CancelInvoke();
    }

    public override string OnGetModuleName()
    {
        return ViewModuleName.TopBarOfHallViewModule;
    }

    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
        // 刷新Panel
        eventSystem.subscribeEvent(EventId.RefreshPanel, this);

        // 玩家拿到金币或是失去金币
        // 數據：GCSyncAccount
        eventSystem.subscribeEvent(EventId.GetOrUseGold, this); 

        // 显示添加钻石Panel
        // 数据: null
        eventSystem.subscribeEvent(EventId.ShowAddDiamondPanel, this);
    }

    public override void OnHandleEvent(EventObject eventObject)
    {
        switch (eventObject.m_eventId)
        {
            // 刷新Panel
            case EventId.RefreshPanel:
                // RefreshPanel does not refresh this bar; it switches the app to the in-game
                // state.
                Singleton<FiveGameApp>.getSingleton().StateManager.ActiveState(StateName.InGameState);
                break;

            // 显示添加钻石Panel
            case EventId.ShowAddDiamondPanel:
                Refresh();
                break;

            // 玩家拿到金币或是失去金币
            // 數據：GCSyncAccount
            case EventId.GetOrUseGold:
                WCSyncAccount textDiamond = eventObject.m_eventData as WCSyncAccount;
                // Each effect compares the account module's before and after values itself and
                // does nothing if this panel is not open.
                showGoldUpEffect();
                showFoodUpEffect();
                Refresh();
                break;
            }
    }

    public override void OnRefresh()
    {
        ClearAll();

        ServerCommon.VersionConfig versionConfig = Singleton<ServerCommon.VersionListConfig>.getSingleton().MatchVersionConfig(GameVersion.Version);
        
        // Low-key mode hides the return button, the head icon and all three resource entries. The
        // stack check below runs afterwards, so its button and head-icon settings decide their
        // final state.
        if (versionConfig != null && versionConfig.GetLowKeyForYingyongbao())
        {
            m_ReturnBtn.SetActive(false);
            SetHeadIcon(false);
            m_HeadIconImage.SetActive(false);
            m_resourcesTopbarPanel.SetShow(PlayerAttributeKey.BattleValue, false);
            m_resourcesTopbarPanel.SetShow(PlayerAttributeKey.Gold, false);
            m_resourcesTopbarPanel.SetShow(PlayerAttributeKey.Diamond, false);
        }
        else
        {
            m_resourcesTopbarPanel.SetShow(PlayerAttributeKey.BattleValue, true);
            m_resourcesTopbarPanel.SetShow(PlayerAttributeKey.Gold, true);
            m_resourcesTopbarPanel.SetShow(PlayerAttributeKey.Diamond, true);
        }

        // The title sprite is looked up by the name of the top opened view; for example, a top
        // view named X loads UI/HallTopBarTitleImages/X. No name or no matching sprite hides the
        // title.
        string title = Singleton<ViewModuleManager>.getSingleton().GetTopViewModuleNameOfViewModuleOpendStack();
        if (!string.IsNullOrEmpty(title))
        {
            Sprite titleSprite = (Sprite)Resources.Load(string.Format("UI/HallTopBarTitleImages/{0}", title), typeof(Sprite));
            if (titleSprite != null)
            {
                m_TitleImage.GetComponent<Image>().sprite = titleSprite;
                m_TitleImage.SetActive(true);
            }
            else
            {
                m_TitleImage.SetActive(false);
            }
        }
        else
        {
            m_TitleImage.SetActive(false);
        }

        // 因為送幾隻小報酬也有可能會有返回成爲大於０的時候
        if (Singleton<ViewModuleManager>.getSingleton().IsViewModuleOpendStackEmpty())
        {
            m_ReturnBtn.SetActive(false);
            m_BackofReturn.SetActive(false);
            m_UpSettingBtn.SetActive(true);
            SetHeadIcon(true);

            Sprite titleSprite = (Sprite)Resources.Load(string.Format("UI/HallTopBarTitleImages/HallPanelViewModule", title), typeof(Sprite));
            m_TitleImage.GetComponent<Image>().sprite = titleSprite;
            m_TitleImage.SetActive(true);
        }
        else
        {
            m_ReturnBtn.SetActive(true);
            m_BackofReturn.SetActive(true);
            m_UpSettingBtn.SetActive(false);
            SetHeadIcon(false);
        }
    }

    /// <summary>
    /// Switches the icon together with its parent object; showing it also reloads the icon from the
    /// account's current HeadIconId.
    /// </summary>
    private void SetHeadIcon(bool show)
    {
        if (show)
        {
            int headIconId = GameUtil.getAccountDataModule().HeadIconId;
            GameUtil.SetHeadIcon(m_HeadIconImage, headIconId);
            m_HeadIconImage.SetActive(true);
            m_HeadIconImage.gameObject.transform.parent.gameObject.SetActive(true);
        }
        else
        {
            m_HeadIconImage.SetActive(false);
            m_HeadIconImage.gameObject.transform.parent.gameObject.SetActive(false);
        }
    }

    override public void ClearAll()
    {
        
    }
    
    // **************** UI事件 （Button事件）***********************    
    public void OnButtonShowSetting()
    {
        GameUtil.PlaySound("UI/U02_anniu", false);
        Singleton<ViewModuleManager>.getSingleton().openView(ViewModuleName.SettingPanelViewModule);
    }

    public void OnButtonReturnBack()
    {
        GameUtil.PlaySound("UI/U02_anniu", false);
        // Refresh runs after the pop so the buttons and title match the new top of the stack.
        Singleton<ViewModuleManager>.getSingleton().CloseAndPopViewModule();
        Refresh();
    }
    public void OnButtonMatchGameGuide()
    {
        GameUtil.PlaySound("UI/xuanfangjian", false);
        // Stores the guide game's config id as the current selection, then sends the match request
        // with that id.
        GameUtil.getHallDataModule().CurSelectedGameConfigId = GameUtil.getHallDataModule().FindGameConfigIdByGameType(GameType.Guide);
        GameUtil.getHallDataModule().SendMatchGame(GameUtil.getHallDataModule().CurSelectedGameConfigId, -1);
    }
    public void OnButtonHeadIcon()
    {
        GameUtil.PlaySound("UI/U02_anniu", false);
        Singleton<ViewModuleManager>.getSingleton().openView(ViewModuleName.AccountInfoPanel);
    }

    private void closeGoldUpEffectPanel()
    {
        UIEffectManager.GetUIEffect("PG_GoldUpUIEffect").SetActive(false);
    }

    private void showGoldUpEffect()
    {
        // 判断该Panel是否打开
        if (Singleton<ViewModuleManager>.getSingleton().isOpened(OnGetModuleName()) == false)
        {
            return;
        }

        // Example: gold of 100 before and 150 after plays the effect and sound; a change from 150
        // to 100, or no change, shows nothing.
        long goldBeforeChange = GameUtil.getAccountDataModule().PlayerAttributeBeforeChange[PlayerAttributeKey.Gold];
        long goldAfterChange = GameUtil.getAccountDataModule().PlayerAttribute[PlayerAttributeKey.Gold];

        if (goldAfterChange > goldBeforeChange)
        {
            UIEffectManager.GetUIEffect("PG_GoldUpUIEffect").SetActive(true);
            UIEffectManager.GetUIEffect("PG_GoldUpUIEffect").RestartEffect();
            GameUtil.PlaySound("UI/goldup", false);
            // Hides the effect one second later, calling it by method name; OnClose cancels it.
            Invoke("closeGoldUpEffectPanel", 1);
        }
    }

    private void closeFoodUpEffectPanel()
    {
        UIEffectManager.GetUIEffect("PG_FoodUpUIEffect").SetActive(false);
    }

    private void showFoodUpEffect()
    {
        // 判断该Panel是否打开
        if (Singleton<ViewModuleManager>.getSingleton().isOpened(OnGetModuleName()) == false)
        {
            return;
        }

        // The food effect tracks the VIPPoints attribute rather than a separate food value, and it
        // plays the same sound as gold.
        long foodPointBeforeChange = GameUtil.getAccountDataModule().PlayerAttributeBeforeChange[PlayerAttributeKey.VIPPoints];
        long foodPointAfterChange = GameUtil.getAccountDataModule().PlayerAttribute[PlayerAttributeKey.VIPPoints];

        if (foodPointAfterChange > foodPointBeforeChange)
        {
            UIEffectManager.GetUIEffect("PG_FoodUpUIEffect").SetActive(true);
            UIEffectManager.GetUIEffect("PG_FoodUpUIEffect").RestartEffect();
            GameUtil.PlaySound("UI/goldup", false);
            Invoke("closeFoodUpEffectPanel", 1);
        }
    }
}
