/*
 * Builds the free-play hall screen: up to four room buttons for free-zone game configs, plus
 * invite-id and 2v2 buttons. OnCreate caches the prefab's four fixed room buttons and their group.
 * OnOpen calls Refresh, and OnRefresh refreshes the hall top bar, rebuilds the room buttons from
 * the hall data module and may hide the invite-id button based on the version config. Clicking a
 * room stores the chosen config id in the hall data module and asks it to start matchmaking. The
 * panel closes itself when the player scrolls to the panel on its right.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ViewModules.ViewCommon;
using ServerCommon;
using NetMessageCommon;
using System;

public class FreePlayHallPanelViewModule :  ViewModule 
{
    /// <summary>
    /// Holds one RepeatViewButton per room shown; it is rebuilt on each refresh and cleared on
    /// close.
    /// </summary>
    private List<RepeatViewButton> m_btnItemList = new List<RepeatViewButton>();
    private GameObject m_RoomFreeBtn;
    private GameObject m_RoomPrimaryBtn;
    private GameObject m_RoomMiddleBtn;
    private GameObject m_RoomHighBtn;
    private GameObject m_objRoomButtonGroup;
    private GameObject m_ShowInputInviteIdBtn;
    /// <summary>
    /// Clicking this button only shows a "not open" prompt.
    /// </summary>
    private GameObject m_2V2ModeBtn;

    public FreePlayHallPanelViewModule()
    {
    }

    // ViewModule interface functions
    public override string OnGetModuleName()
    {
        return ViewModuleName.FreePlayHallPanelViewModule;
    }

    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
        eventSystem.subscribeEvent(EventIdSet.ScrolledToThePanelAtTheRightOfFreePlay, this);
    }

    public override void OnHandleEvent(EventObject eventObject)
    {
        switch (eventObject.m_eventId)
        {
            case EventIdSet.ScrolledToThePanelAtTheRightOfFreePlay:
                {
                    CloseThisViewModule();
                    break;
                }
            default:
                break;
        }
    }

    public override GameObject OnCreate()
    {
        UnityEngine.Object ex = ResourcesManager.Load("UI/FreePlayHallPanelViewModule", typeof(GameObject));
        GameObject panelGameObject = (GameObject)GameObject.Instantiate(ex);

        Dictionary<string, GameObject> allGameObjects = ViewTools.collectAllGameObjects(panelGameObject);
        m_objRoomButtonGroup = allGameObjects["PG_RoomButtonList"];

        m_ShowInputInviteIdBtn = allGameObjects["PG_ShowInputInviteIdBtn"];
        m_2V2ModeBtn = allGameObjects["PG_2V2ModeBtn"];

        this.m_RoomFreeBtn = allGameObjects["PG_RoomFreeBtn"];
        this.m_RoomPrimaryBtn = allGameObjects["PG_RoomPrimaryBtn"];
        this.m_RoomMiddleBtn = allGameObjects["PG_RoomMiddleBtn"];
        this.m_RoomHighBtn = allGameObjects["PG_RoomHighBtn"];

        ViewTools.subscribeButtonEvent(this.m_ShowInputInviteIdBtn, onButtonShowInviteIdInput);
        // Room buttons are not subscribed here; RefreshFreeTypeRoomButtons wires their clicks to
        // OnRoomButtonClick through RepeatViewButton.
        ViewTools.subscribeButtonEvent(this.m_2V2ModeBtn, onButtonShow2V2Mode);

        return panelGameObject;
    }

    public override void OnOpen()
    {
        Refresh();
    }

    public override void OnClose()
    {
        m_objRoomButtonGroup = null;
        m_btnItemList.Clear();
    }

    public override void ClearAll()
    {
    }

    public override void OnRefresh()
    {
        Singleton<ViewModuleManager>.getSingleton().getViewModule<TopBarOfHallViewModule>(ViewModuleName.TopBarOfHallViewModule).Refresh();
        RefreshFreeTypeRoomButtons();
        VersionConfig vconfig = Singleton<VersionListConfig>.getSingleton().MatchVersionConfig(GameVersion.Version);
        if (vconfig != null)
        {
            // The invite-id button is hidden only when a matching config has this flag set;
            // otherwise its current state is left as it is, because nothing here reactivates it.
            if (vconfig.GetLowKeyForYingyongbao())
            {
                m_ShowInputInviteIdBtn.SetActive(false);
            }
        }
    }

    public GameObject GetRoomButtonGameObjectByIndex(int index)
    {
        // Maps a display slot to a prefab button: 0 free, 1 primary, 2 middle, 3 high; any other
        // index gives null.
        switch (index)
        {
            case 0: return this.m_RoomFreeBtn;
            case 1: return this.m_RoomPrimaryBtn;
            case 2: return this.m_RoomMiddleBtn;
            case 3: return this.m_RoomHighBtn;
            default: return null;
        }
    }

    public bool GetRoomInfoByIndex(int index)
    {
        // Chooses the label style for each slot: slots 1 and 2 give true (gold only), while slots
        // 0 and 3 give false (gold plus diamond).
        switch (index)
        {
            case 1:
                return true;
            case 2:
                return true;
            case 3:
                return false;
            default:
                return false;
        }
    }
    public void SetRoomAccessConditions(GameObject gameobj, LocalModels.Bean.GameConfig_GameConfig gameConfigTemplate ,bool getRoomInfoByIndex)
    {
        if (getRoomInfoByIndex == true)
        {
            // The label is the first child of the button and must carry a Text component; the
            // template's gold entry condition fills the localized format.
            gameobj.transform.GetChild(0).GetComponent<Text>().text = GameUtil.GetLocalString("HallButtonTitle_GoldOnly", gameConfigTemplate.EntryConditionGold);
        }
        else
        {
            // This format also takes the diamond entry condition as its second argument.
            gameobj.transform.GetChild(0).GetComponent<Text>().text = GameUtil.GetLocalString("HallButtonTitle_GoldFood",gameConfigTemplate.EntryConditionGold,gameConfigTemplate.EntryConditionDiamond);
        }
    }
    public void RefreshFreeTypeRoomButtons()
    {
        m_objRoomButtonGroup.SetActive(true);
        m_btnItemList.Clear();
        List<NetMessageCommon.GameConfigRunTimeInfo> list = GameUtil.getHallDataModule().FindAllGameConfigRunTimeInfoByGameZone(NetMessageCommon.GameZone.FreeZone);
        // With no free-zone configs, the button list stays empty and no buttons are built, but the
        // group has already been activated.
        if (list.Count > 0)
        {
            list.Sort(delegate(NetMessageCommon.GameConfigRunTimeInfo p, NetMessageCommon.GameConfigRunTimeInfo q)
            {
                // Sorts ascending by gameConfigId, using subtraction as the comparer.
                return p.gameConfigId - q.gameConfigId;
            });
            // The highest id is moved to the front. Example: sorted ids 101,102,103,104 become
            // 104,101,102,103, so 104 fills slot 0 (the free button) and the others follow in
            // order.
            NetMessageCommon.GameConfigRunTimeInfo tmp = (NetMessageCommon.GameConfigRunTimeInfo)list[list.Count - 1];
            list.Remove(list[list.Count - 1]);
            list.Insert(0, tmp);
            int count = 0;
            foreach (NetMessageCommon.GameConfigRunTimeInfo info in list) 
            {
                // Only the first four entries are used, matching the four fixed button slots; any
                // extra entries are ignored.
                if (count >= 4)
                {
                    break;
                }
                LocalModels.Bean.GameConfig_GameConfig gameConfigTemplate= GameUtil.GetGameConfigTemplate(info.gameConfigId);
                RepeatViewButton button = new RepeatViewButton();
                // count serves both as the slot index and as the index passed back on click.
                button.CreateWithInstantiated(m_objRoomButtonGroup, GetRoomButtonGameObjectByIndex(count), count, OnRoomButtonClick, info);
                SetRoomAccessConditions(GetRoomButtonGameObjectByIndex(count), gameConfigTemplate, GetRoomInfoByIndex(count));
                button.SetData(info);
                m_btnItemList.Add(button);
                count++;
            }
        }
    }

    public void OnRoomButtonClick(int index, System.Object data)
    {
        GameUtil.PlaySound("UI/xuanfangjian", false);
        // data is the GameConfigRunTimeInfo bound to the button in RefreshFreeTypeRoomButtons. Its
        // id goes through FindGameConfigId before being stored, and matchmaking is then requested
        // with -1 as the second argument.
        GameUtil.getHallDataModule().CurSelectedGameConfigId = GameUtil.getHallDataModule().FindGameConfigId(((NetMessageCommon.GameConfigRunTimeInfo)data).gameConfigId);
        GameUtil.getHallDataModule().SendMatchGame(GameUtil.getHallDataModule().CurSelectedGameConfigId, -1);
    }

    // Normal functions
    public void onButtonShowInviteIdInput()
    {
        GameUtil.PlaySound("UI/U02_anniu", false);
        Singleton<ViewModuleManager>.getSingleton().openView(ViewModuleName.InviteIdInputPanel);
    }

    public void onButtonShow2V2Mode()
    {
        GameUtil.PlaySound("UI/U02_anniu", false);
        GameUtil.showPromptForSystemMessage(GameLogic.GameLocalString.GetString("NoOpen"),true);
    }
}
