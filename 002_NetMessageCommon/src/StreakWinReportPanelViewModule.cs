/*
 * Shows the win-streak reward report after a game. WC_GAME_END stores the game-end message and
 * indexes its bounds, boundsSum and totalMaybe lists by attribute key. Opening the view then fills
 * in the title, one item panel per win-streak reward drop and the streak count from that stored
 * message, so the event must arrive before the view opens. The close button closes the view and
 * then calls ShowNext on SettlementDataModule.
 */
using UnityEngine;
using NetMessageCommon;
using UnityEngine.UI;
using System.Collections.Generic;
using ViewModules.ViewCommon;
using GameLogic;

class StreakWinReportPanelViewModule : ViewModule
{
    private Dictionary<string, GameObject> allGameObjects;
    private GameObject m_PromptText = null;
    private GameObject m_CloseButton = null;
    private GameObject m_Ranking = null;
    private GameObject m_itemPanelListPanel = null;

    private NetMessageCommon.WCGameEnd m_msgGameEnd = null;
    private List<ItemPanel> m_itemPanelList = new List<ItemPanel>();

    /// <summary>
    /// Keyed copies of the message's attribute lists, rebuilt on every WC_GAME_END.
    /// </summary>
    Dictionary<PlayerAttributeKey, PlayerAttributeKeyValue> dicBounds = new Dictionary<PlayerAttributeKey, PlayerAttributeKeyValue>();
    Dictionary<PlayerAttributeKey, PlayerAttributeKeyValue> dicBoundsSum = new Dictionary<PlayerAttributeKey, PlayerAttributeKeyValue>();
    Dictionary<PlayerAttributeKey, PlayerAttributeKeyValue> dicTotal = new Dictionary<PlayerAttributeKey, PlayerAttributeKeyValue>();

    public override string OnGetModuleName()
    {
        return ViewModuleName.StreakWinReportPanelViewModule;
    }
    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
        eventSystem.subscribeEvent((int)EventId.WC_GAME_END, this);
    }

    public override void OnHandleEvent(EventObject eventObject)
    {
        int eventId = eventObject.m_eventId;
        switch (eventId)
        {
            case (int)EventId.WC_GAME_END:
                m_msgGameEnd = eventObject.m_eventData as NetMessageCommon.WCGameEnd;
                // Each dictionary is cleared before it is refilled, so only the latest game's
                // values remain; Add throws ArgumentException if a list repeats a key.
                dicBounds.Clear();
                foreach (NetMessageCommon.PlayerAttributeKeyValue item in m_msgGameEnd.bounds)
                    dicBounds.Add(item.key, item);
                dicBoundsSum.Clear();
                foreach (NetMessageCommon.PlayerAttributeKeyValue item in m_msgGameEnd.boundsSum)
                    dicBoundsSum.Add(item.key, item);
                dicTotal.Clear();
                foreach (NetMessageCommon.PlayerAttributeKeyValue item in m_msgGameEnd.totalMaybe)
                    dicTotal.Add(item.key, item);
                break;
        }
    }

    public override GameObject OnCreate()
    {
        Object preb = ResourcesManager.Load("UI/StreakWinReportPanel", typeof(GameObject));
        GameObject panelRoot = (GameObject)GameObject.Instantiate(preb);
        allGameObjects = ViewTools.collectAllGameObjects(panelRoot);

        m_PromptText = allGameObjects["PG_PromptText"];
        m_CloseButton = allGameObjects["PG_CloseButton"];
        m_Ranking = allGameObjects["PG_Ranking"];
        m_itemPanelListPanel = allGameObjects["PG_ItemPanelListPanel"];

        ViewTools.subscribeButtonEvent(m_CloseButton, onReturnButtonClick);

        return panelRoot;
    }

    public override void OnOpen()
    {
        Refresh();
    }

    public override void OnClose()
    {
        // Empties only the wrapper list; the panel objects are destroyed at the start of the next
        // OnRefresh.
        m_itemPanelList.Clear();
    }

    /// <summary>
    /// Adds a plus sign to positive values: 5 gives "+5", 0 gives "0", and -3 gives "-3" through
    /// default formatting.
    /// </summary>
    string plusSign(long value)
    {
        if (value > 0)
        {
            return "+" + value;
        }
        return value.ToString();
    }
    /// <summary>
    /// Chooses the ValueUp, ValueDown or ValueNotChange sprite under UI/SettlePanel by the sign of
    /// the change and assigns it to the image.
    /// </summary>
    void SetValueChangeArraw(Image arrawImage, long changeValue)
    {
        string arrawName = string.Empty;
        if (changeValue > 0)
        {
            arrawName = "ValueUp";
        }
        else if (changeValue < 0)
        {
            arrawName = "ValueDown";
        }
        else
        {
            arrawName = "ValueNotChange";
        }

        Sprite enemyImageName = (Sprite)Resources.Load(string.Format("UI/SettlePanel/{0}", arrawName), typeof(Sprite));
        arrawImage.sprite = enemyImageName;
    }

    public override void OnRefresh()
    {
        m_PromptText.GetComponent<Text>().text = GameLogic.GameLocalString.getStringWithoutFormat("StreakWinTitlePrompt");

        // Old reward panels are destroyed and the list emptied before new ones are made, so
        // reopening the view does not duplicate them.
        GameUtil.DestoryAllChildren(this.m_itemPanelListPanel);
        m_itemPanelList.Clear();
        Object preb = ResourcesManager.Load("UI/Component/ItemPanel", typeof(GameObject));
        foreach (var item in m_msgGameEnd.gameTypeWinStreakRewardDropItemInfos)
        {
            ItemPanel itemPanel = new ItemPanel();
            // Reward panels only display: each gets index 0 and no click handler.
            itemPanel.Create(m_itemPanelListPanel, preb, 0, null, item);
            m_itemPanelList.Add(itemPanel);
        };

        m_Ranking.GetComponent<Text>().text = this.m_msgGameEnd.gameTypeWinStreakCount.ToString();
    }

    public override void ClearAll()
    {

    }

    public void onReturnButtonClick()
    {
        GameUtil.PlaySound("UI/U02_anniu");
        // The report is closed first, and then SettlementDataModule is asked for the next step.
        CloseThisViewModule();

        SettlementDataModule settlementData = Singleton<DataModuleManager>.getSingleton().getDataModule<SettlementDataModule>(DataModuleName.SettlementDataModule);
        settlementData.ShowNext();
    }
}
