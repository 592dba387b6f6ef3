/*
 * Shows a rules help window with three sub-panels (win conditions, deck structure and fan
 * conditions), and toggleViewMode shows one at a time in response to the buttons. OnCreate loads
 * the prefab, binds its named children, wires every button and places four fixed demo cards under
 * m_WincardShowPos. Clicking a demo card primes the card detail view and raises event 32774 with
 * the card's template id. OnOpen calls Refresh, but OnRefresh, OnClose and ClearAll do nothing, so
 * the last chosen sub-panel stays visible across openings and the demo cards stay in place.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using GameLogic;
using LocalModels;
using ViewModules.ViewCommon;
using UnityEngine;

#pragma warning disable 0168
#pragma warning disable 0219
internal class CardStructInfoPanelViewModule : ViewModule
{
    /// <summary>
    /// Kept as a field after OnCreate. Every key read below must exist in the prefab, or the
    /// indexer throws.
    /// </summary>
    private Dictionary<string, GameObject> allGameObjects;

    private GameObject m_WinConditionPanelp;//胜利条件
    private GameObject m_CardStructInfoPanelp;//卡组构成
    private GameObject m_FanConditionPanelp;
    private GameObject m_objWinConditionButtonp;//胜利条件
    private GameObject m_objCardStructButton1p;//卡组构成
    private GameObject m_FanConditionBtn1p;//玩法番牌
    private GameObject m_FanConditionBtn2p;
    private GameObject m_CardStructBtn3p;
    private GameObject m_WinConditonBtn3p;
    private GameObject m_objCardViewReturn1p;
    private GameObject m_objCardViewReturn2p;
    private GameObject m_objCardViewReturn3p;
    private GameObject m_Text_Top;
    private GameObject m_WincardShowPos;//胜利卡牌显示位置

    private Card m_clickedCard;

    public override string OnGetModuleName()
    {
        return ViewModuleName.CardStructInfoPanelViewModule;
    }
    public override void OnSubscribeEvents(EventSystem eventSystem)
    {

    }

    public override void OnHandleEvent(EventObject eventObject)
    {
    }

    public override GameObject OnCreate()
    {
        Object _windowPerfab = ResourcesManager.Load("UI/CardStructInfoPanel", typeof(GameObject), false);
        GameObject _winObj = (GameObject)MonoBehaviour.Instantiate(_windowPerfab);

        allGameObjects = ViewTools.collectAllGameObjects(_winObj);
        m_WinConditionPanelp = allGameObjects["PG_WinConditionPanelp"];
        m_CardStructInfoPanelp = allGameObjects["PG_CardStructInfoPanelp"];
        m_FanConditionPanelp = allGameObjects["PG_FanConditionPanelp"];
        m_objWinConditionButtonp = allGameObjects["PG_WinConditionBtnp"];
        m_objCardStructButton1p = allGameObjects["PG_CardStructBtn1p"];
        m_FanConditionBtn1p = allGameObjects["PG_FanConditionBtn1p"];
        m_FanConditionBtn2p = allGameObjects["PG_FanConditionBtn2p"];
        m_CardStructBtn3p = allGameObjects["PG_CardStructBtn3p"];
        m_WinConditonBtn3p = allGameObjects["PG_WinConditonBtn3p"];
        m_objCardViewReturn1p = allGameObjects["PG_Return1p"];
        m_objCardViewReturn2p = allGameObjects["PG_Return2p"];
        m_objCardViewReturn3p = allGameObjects["PG_Return3p"];
        m_WincardShowPos = allGameObjects["PG_WincardShowPos"];
        m_Text_Top = allGameObjects["PG_Text_Top"];
        m_Text_Top.GetComponent<Text>().text = GameUtil.GetLocalString("VictoryConditions");
        // Two buttons lead to each sub-panel, and all three return buttons close the module.
        ViewTools.subscribeButtonEvent(m_objWinConditionButtonp, onWinConditionBtnClick);
        ViewTools.subscribeButtonEvent(m_FanConditionBtn1p, onFanConditionBtnClick);
        ViewTools.subscribeButtonEvent(m_FanConditionBtn2p, onFanConditionBtnClick);
        ViewTools.subscribeButtonEvent(m_objCardStructButton1p, onCardStructBtnClick);
        ViewTools.subscribeButtonEvent(m_CardStructBtn3p, onCardStructBtnClick);
        ViewTools.subscribeButtonEvent(m_WinConditonBtn3p, onWinConditionBtnClick);
        ViewTools.subscribeButtonEvent(m_objCardViewReturn1p, onCloseWinPanel);
        ViewTools.subscribeButtonEvent(m_objCardViewReturn2p, onCloseWinPanel);
        ViewTools.subscribeButtonEvent(m_objCardViewReturn3p, onCloseWinPanel);


        {
            // The same four template ids and 0.8 scale as the demo row in CardInfoViewModule. Ind,
            // 0..3, becomes the index reported to onCardItemClicked.
            List<int> valueList = new List<int>();
            valueList.Add(10022);
            valueList.Add(10010);
            valueList.Add(10040);
            valueList.Add(10037);
            Object _winUnitPerfab = ResourcesManager.Load("UI/Component/CardInHandPanel", typeof(GameObject), false);
            int Ind = 0;
            foreach (int temp in valueList)
            {
                Card card = new Card();
                card.TemplateId = temp;
                CardInHandPanel card1 = new CardInHandPanel();
                card1.Create(m_WincardShowPos, _winUnitPerfab, Ind, onCardItemClicked, card);
                card1.RootGameObject.GetComponent<RectTransform>().localScale = new Vector3(0.8f, 0.8f, 1f);
                card1.SetData(card);
                Ind++;
            }
        }

        return _winObj;
    }

    public override void OnOpen()
    {
        Refresh();
    }

    public override void OnClose()
    {
    }

    public override void OnRefresh()
    {
    }

    public override void ClearAll()
    {
    }
    /// <summary>
    /// Unlike CardInfoViewModule, this always gives the detail view permission to use the card and
    /// never sets slot info.
    /// </summary>
    public void onCardItemClicked(int index, object data)
    {
        GameUtil.PlaySound("UI/xuanpaikan");
        LogUtil.Info("click CardInHandPanel. index = " + index);
        m_clickedCard = (Card)data;
        Singleton<ViewModuleManager>.getSingleton().getViewModule<CardDetailPanelViewModule>(ViewModuleName.CardDetailPanelViewModule).SetCanSetUsePrivateCard(true);
        GameUtil.DispatchEvent(32774, m_clickedCard.TemplateId);
    }
    public void onCardStructBtnClick()
    {
        GameUtil.PlaySound("UI/U02_anniu");
        toggleViewMode(CardInfoPanelShowMode.ShowCardStruct);
    }

    public void onWinConditionBtnClick()
    {
        GameUtil.PlaySound("UI/U02_anniu");
        toggleViewMode(CardInfoPanelShowMode.ShowWinCondition);
    }

    public void onFanConditionBtnClick()
    {
        GameUtil.PlaySound("UI/U02_anniu");
        toggleViewMode(CardInfoPanelShowMode.ShowFanCondition);
    }

    /// <summary>
    /// Hides all three sub-panels, then shows the one for the mode. A mode with no case, such as
    /// ShowCardList, leaves them all hidden.
    /// </summary>
    private void toggleViewMode(CardInfoPanelShowMode mode)
    {


        m_WinConditionPanelp.SetActive(false);
        m_CardStructInfoPanelp.SetActive(false);
        m_FanConditionPanelp.SetActive(false);

        switch (mode)
        {
            case CardInfoPanelShowMode.ShowCardStruct:
                m_CardStructInfoPanelp.SetActive(true);

                break;

            case CardInfoPanelShowMode.ShowWinCondition:
                m_WinConditionPanelp.SetActive(true);
                break;

            case CardInfoPanelShowMode.ShowFanCondition:
                m_FanConditionPanelp.SetActive(true);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Shared by all three return buttons; it plays the click sound and closes this module.
    /// </summary>
    private void onCloseWinPanel()
    {
        GameUtil.PlaySound("UI/U02_anniu");
        CloseThisViewModule();
    }
}
