using System; 
using System.Collections.Generic; 
using System.Text; 
using UnityEngine; 
using UnityEngine.UI;
using UnityEngine.Events;
using NetMessageCommon;
using GameLogic;
#if SERVER_LUNZHAN
using ServerNetworkClientLib;
using ServerPlatformLib;
using PlayerServerLib;
using LobbyDatabaseLib;
#endif

/// <summary>
/// 领取体力后弹出的领取CD key界面
/// </summary>
public class GetAwardPanelViewModule : ViewModule
{
    private Text m_MainInfo;        //主要信息
    private Text m_AboutAward;      //奖励信息
    private GameObject m_getAwardBtn;        //领取key按钮
    private GameObject panelRoot;

    /// <summary>
    /// 获得关闭界面名称
    /// </summary>
    /// <returns></returns>
    public override string OnGetModuleName()
    {
        return ViewModuleName.GetAwardPanelViewModule;
    }

    /// <summary>
    /// 关心的事件
    /// </summary>
    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
        eventSystem.subscribeEvent((int)UIEventDefine.EVENT_UI_VIEWMODULE_ADDAWARD, this);
    }

    public override void OnHandleEvent(EventObject eventObject)
    {
        int eventId = eventObject.m_eventId;
        switch (eventId)
        {
            case(int)UIEventDefine.EVENT_UI_VIEWMODULE_ADDAWARD:
                this.Refresh();
                break;
            default:
                break;
        }
    }

    // 生成界面
    public override GameObject OnCreate()
    {
        UnityEngine.Object objResource = ResourcesManager.Load("UI/GetAwardPanel", typeof(GameObject));
        panelRoot = GameObject.Instantiate(objResource) as GameObject;
        Dictionary<string, GameObject> gameObjectDic = ViewTools.collectAllGameObjects(panelRoot);

        m_AboutAward = gameObjectDic["PG_aboutGetAward"].GetComponent<Text>(); //文本实例化
        m_MainInfo = gameObjectDic["PG_MainInfo"].GetComponent<Text>(); //文本实例化
        m_getAwardBtn = gameObjectDic["PG_GoGetAward"];

        // 按钮回调
        ViewTools.subscribeButtonEvent(gameObjectDic["PG_GoCharge"], new UnityAction(onButtonGoCharge), true);
        ViewTools.subscribeButtonEvent(m_getAwardBtn, new UnityAction(onButtonAward), true);
        ViewTools.subscribeButtonEvent(gameObjectDic["PG_CancelButton"], new UnityAction(onButtonCancel), true);
        return panelRoot;
    }

    /// <summary>
    /// 打开界面
    /// </summary>
    public override void OnOpen()
    {       
        Refresh();
    }

    /// <summary>
    /// 关闭界面
    /// </summary>
    public override void OnClose()
    {
        panelRoot = null;
        m_MainInfo = null;
        m_AboutAward = null;
        m_getAwardBtn = null;
    }

    // 去充值
    public void onButtonGoCharge()
    {
        GameUtil.PlaySound("UI/U02_anniu", false);
        CloseThisViewModule();
        // 进入宝库界面
        GameUtil.DispatchEvent((int)UIEventDefine.EVENT_UI_ENTERPandoraBoxPanel, (int)PandoraBoxIndex.FORTUNE);
        Refresh();
    }

    // 领取奖励
    public void onButtonAward()
    {
        Refresh();
        GameUtil.PlaySound("UI/U02_anniu", false);
        if (GameUtil.getAccountDataModule().Awards[AwardKey.AddressStatus] > 0)
        {
            ViewModuleManager.getSingleton().openView(ViewModuleName.ChangeAddressPanelViewModule);
        }
        else
        {
            GameUtil.showPromptForSystemMessage(GameLocalString.GetString("FailedToReceive"));
        }
    }

    // 取消
    public void onButtonCancel()
    {
        GameUtil.PlaySound("UI/U02_anniu", false);
        CloseThisViewModule();
    }

    // 刷新界面文字内容
    public override void OnRefresh()
    {
        m_MainInfo.text = GameUtil.GetLocalString("AwardPanelMainInfomation");
        m_AboutAward.text = GameUtil.GetLocalString("AboutGetAward");
        GameUtil.setUIPanelGray(m_getAwardBtn, !(GameUtil.getAccountDataModule().Awards[AwardKey.AddressStatus] > 0));
    }

    public override void ClearAll()
    { }
}
