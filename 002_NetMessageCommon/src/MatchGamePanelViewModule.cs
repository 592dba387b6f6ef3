/*
 * Drives the matchmaking wait panel. A successful begin-match acknowledgement resets the matched
 * count and opens the view. Progress notifications update that count, match-info acknowledgements
 * supply an invite id and game config, and account syncs bring a new name and head icon; each of
 * these ends in Refresh. OnRefresh rebuilds the display from this stored state: the 1v1 or normal
 * layout, placeholder opponents, cancel button visibility and the invite prompt. The cancel button
 * posts a cancel request, and the server's cancel acknowledgement closes the view.
 */
using UnityEngine;
using System.Collections;
using ViewModules;
using UnityEngine.UI;
using System.Collections.Generic;
using NetMessageCommon;
using GameLogic;
using LocalModels.Bean;
using System;


public class MatchGamePanelViewModule : ViewModule
{
    private GameObject m_objCancelButton;

    private Text m_textPlayerName;
    private Image m_imageHeadIcon;
    private GameObject m_Matched_Head1;
    private GameObject m_Matched_Head2;
    private Text m_textUnknow1Name;
    private Text m_textUnknow2Name;
    private int m_curMatchingPlayerCnt;

    private Transform playerPosition_1;
    private Transform playerPosition_2;
    private Transform playerPos_normal_1;
    private Transform playerPos_normal_2;
    private GameObject m_selfInfo;
    private GameObject m_P1_Info;
    private GameObject m_P2_Info;
    GameObject m_HeadEffect_normal;
    GameObject m_HeadEffect_1v1;

    private Text m_textPrompt;
    /// <summary>
    /// -1 means no invite id is known; only the match-info acknowledgement sets it, and OnRefresh
    /// clears the invite prompt while it is -1.
    /// </summary>
    private int m_inviteId = -1;
    private Text m_textInviteIdPromptText;
    /// <summary>
    /// Stays null until a match-info acknowledgement arrives; until then OnRefresh leaves the
    /// player layout as the prefab set it.
    /// </summary>
    private GameConfig_GameConfig m_gameConfigInfo = null;

    /// <summary>
    /// Set in OnOpen and read by ReprotMatchGame to measure how long matching took.
    /// </summary>
    DateTime m_startMatchTime;


    public override string OnGetModuleName()
    {
        return ViewModuleName.MatchGamePanelViewModule;
    }

    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
        eventSystem.subscribeEvent((int)Define.GameEvent.OnServerAckBeginMatchGame, this);
        eventSystem.subscribeEvent((int)Define.GameEvent.OnServerAckCancelMatchGame, this);
        eventSystem.subscribeEvent((int)Define.GameEvent.OnServerNotifyMatchGameProgressing, this);
        eventSystem.subscribeEvent((int)Define.GameEvent.OnServerAckGetMatchGameInfo, this);
        eventSystem.subscribeEvent((int)Define.GameEvent.OnServerSendSelfAccountInfo, this);

    }

    /// <summary>
    /// Fetches the hall data module and computes the seconds between m_startMatchTime and now. It
    /// is called with "cancel" when the server confirms a cancellation.
    /// </summary>
    public void ReprotMatchGame(string result)
    {
        HallDataModule hallDataModule = GameUtil.getHallDataModule();
        double costTimeSpanInSec = TimeUtil.TimeSpanInSecond(m_startMatchTime, TimeUtil.NowDateTime());
    }


    //---------------------------------------------------------------
    public override void OnHandleEvent(EventObject eventObject)
    {
        int eventId = eventObject.m_eventId;
        switch(eventId)
        {
            case (int)Define.GameEvent.OnServerAckBeginMatchGame:
                bool isBeginMatchSucceed = (bool)eventObject.m_eventData;
                if (isBeginMatchSucceed)
                {
                    // A count of 0 matches none of OnRefresh's placeholder branches, so
                    // placeholders keep their state until the first progress notification.
                    m_curMatchingPlayerCnt = 0;
                    OpenThisViewModule();
                }
                else
                {
                    //延迟一帧来关闭视图 因为会受到取消报名的消息，那么视图就没有打开
                    //如果立即关闭就会报错
                    StartCoroutine("DelayOneFrameOnCloseThisViewModule");
                }
                break;
           case (int)Define.GameEvent.OnServerAckCancelMatchGame:
                WCCancelMatchGame wcCancelMatchGame = eventObject.m_eventData as WCCancelMatchGame;
                // The close and the failure prompt are separate checks, so one acknowledgement can
                // both close the view and show a fail reason.
                if(wcCancelMatchGame.cancelled)
                {
                    CloseThisViewModule();
                    ReprotMatchGame("cancel");
                }
                if (!string.IsNullOrEmpty(wcCancelMatchGame.failReason))
                {
                    GameUtil.showPromptForSystemMessage(wcCancelMatchGame.failReason, false);
                }
                break;
            case (int)Define.GameEvent.OnServerNotifyMatchGameProgressing:
                WCMatchGameProgressing wcMatchGameProgressing = eventObject.m_eventData as WCMatchGameProgressing;
                // The count includes the local player: 1 means nobody else yet, while 2 and 3
                // reveal one and two placeholder opponents.
                m_curMatchingPlayerCnt = wcMatchGameProgressing.signedUpPlayerCount;
                Refresh();
                break;
            case (int)Define.GameEvent.OnServerAckGetMatchGameInfo:
                WCMatchGameInfo wcMatchGameInfo = eventObject.m_eventData as WCMatchGameInfo;
                m_inviteId = wcMatchGameInfo.inviteId;

                // The config decides OnRefresh's layout; a PlayerCount of 2 switches to the 1v1
                // positions.
                m_gameConfigInfo = GameUtil.GetGameConfigTemplate(wcMatchGameInfo.gameConfigId);
                Refresh();
                break;

            //刷新玩家信息头像
            case (int)Define.GameEvent.OnServerSendSelfAccountInfo:
                WCSyncAccount wcaccountinfo = eventObject.m_eventData as WCSyncAccount;
                // Refresh re-reads the name and head icon from the account module, not from this
                // message.
                Refresh();
                break;

        }

    }
    //---------------------------------------------------------------
    public override GameObject OnCreate()
    {

        // Every PG_ name looked up below must exist in the prefab, or the dictionary lookup
        // throws.
        UnityEngine.Object newObject = ResourcesManager.Load("UI/MatchGamePanel", typeof(GameObject), false);
        GameObject go = (GameObject)UnityEngine.MonoBehaviour.Instantiate(newObject);
        Dictionary<string, GameObject> allGameObject = ViewTools.collectAllGameObjects(go);
        m_objCancelButton = allGameObject["PG_CancelButton"];
        m_imageHeadIcon = allGameObject["PG_HeadIcon"].GetComponent<Image>();
        m_textPlayerName = allGameObject["PG_PlayerName"].GetComponent<Text>();

        m_textUnknow1Name = allGameObject["PG_Unknow1NameText"].GetComponent<Text>();
        m_textUnknow2Name = allGameObject["PG_Unknow2NameText"].GetComponent<Text>();
        playerPosition_1 = allGameObject["PG_Position_1"].GetComponent<Transform>();
        playerPosition_2 = allGameObject["PG_Position_2"].GetComponent<Transform>();
        playerPos_normal_1 = allGameObject["PG_Position_normal_1"].GetComponent<Transform>();
        playerPos_normal_2 = allGameObject["PG_Position_normal_2"].GetComponent<Transform>();
        m_Matched_Head1 = allGameObject["PG_Matched1_Head"];
        m_Matched_Head2= allGameObject["PG_Matched2_Head"];
        m_selfInfo = allGameObject["PG_selfInfo"];
        m_P1_Info = allGameObject["PG_P1Info"];
        m_P2_Info =allGameObject["PG_P2Info"];
        m_textPrompt = allGameObject["PG_PromptText"].GetComponent<Text>();
        m_textInviteIdPromptText = allGameObject["PG_InviteIdPromptText"].GetComponent<Text>();
        m_HeadEffect_normal = allGameObject["PG_HeadIconEffect_normal"];
        m_HeadEffect_1v1 = allGameObject["PG_HeadIconEffect_1v1"];

        ViewTools.subscribeButtonEvent(m_objCancelButton, onButtonCancel, true);
        return go;
    }

    /// <summary>
    /// Yields once so CloseThisViewModule runs on the next frame.
    /// </summary>
    public IEnumerator DelayOneFrameOnCloseThisViewModule()
    {
        yield return null;
        CloseThisViewModule();
    }
    public override void OnOpen()
    {
        m_startMatchTime = TimeUtil.NowDateTime();
        // Shown by default; the Refresh that follows may hide it for private or promotion matches.
        m_objCancelButton.SetActive(true);

        //PG_PromptText 提示正在匹配人数
        m_textPrompt.text = GameLocalString.getStringWithoutFormat("MatchGamePanel_PromptText_1");

        // Cleared before Refresh, so an invite prompt Refresh sets stays shown.
        m_textInviteIdPromptText.text = string.Empty;
        Refresh();
    }


    public override void OnClose()
    {
        // Text and button references are dropped on close and assigned again only in OnCreate; the
        // layout GameObjects and transforms are kept.
        m_objCancelButton = null;
        m_imageHeadIcon = null;
        m_textPlayerName = null;
        m_textUnknow1Name = null;
        m_textUnknow2Name = null;
        m_textPrompt = null;
        m_textInviteIdPromptText = null;
        
        
        // Cancels any pending Invoke calls on this component; CancelInvoke does not stop
        // coroutines.
        CancelInvoke();
    }

    public void ChangePromptText()
    {
        //PG_PromptText 提示当成匹中的状态
        m_textPrompt.text = GameLocalString.getStringWithoutFormat("MatchGamePanel_PromptText_2");
    }
    public override void OnRefresh()
    {
        if(m_gameConfigInfo != null)
        {
            // In 1v1, self and the single opponent move to the 1v1 anchor points, the second
            // opponent slot is hidden and the 1v1 head effect replaces the normal one.
            if (m_gameConfigInfo.PlayerCount == 2)
            {
                m_selfInfo.transform.position = playerPosition_1.position;
                m_P1_Info.transform.position = playerPosition_2.position;
                m_P2_Info.SetActive(false);
                m_HeadEffect_normal.SetActive(false);
                m_HeadEffect_1v1.SetActive(true);
            }
            else
            {
                m_selfInfo.transform.position = playerPos_normal_1.position;
                m_P1_Info.transform.position = playerPos_normal_2.position;
                m_P2_Info.SetActive(true);
                m_HeadEffect_normal.SetActive(true);
                m_HeadEffect_1v1.SetActive(false);
            }

        }

        m_textPlayerName.text = GameUtil.getAccountDataModule().NickName;
        //设置玩家头像
        SetHeadIcon(GameUtil.getAccountDataModule().HeadIconId);

        // Counts outside 1 to 3 change neither the placeholder names nor the matched heads.
        if(m_curMatchingPlayerCnt == 1)
        {
            m_textUnknow1Name.text = string.Empty;
            m_textUnknow2Name.text = string.Empty;
            m_Matched_Head1.SetActive(false);
            m_Matched_Head2.SetActive(false);
        }
        else if(m_curMatchingPlayerCnt == 2)
        {
            m_textUnknow1Name.text = GameLocalString.getStringWithoutFormat("TipsInUnknowNameWhenHasPlayerMatched"); ;
            m_textUnknow2Name.text = string.Empty;
            m_Matched_Head1.SetActive(true);
            m_Matched_Head2.SetActive(false);
        }
        else if (m_curMatchingPlayerCnt == 3)
        {
            m_textUnknow1Name.text = GameLocalString.getStringWithoutFormat("TipsInUnknowNameWhenHasPlayerMatched"); ;
            m_textUnknow2Name.text = GameLocalString.getStringWithoutFormat("TipsInUnknowNameWhenHasPlayerMatched"); ;
            m_Matched_Head1.SetActive(true);
            m_Matched_Head2.SetActive(true);
        }


        // Cancel visibility is based on the hall's currently selected config, not on
        // m_gameConfigInfo from the match-info message.
        LocalModels.Bean.GameConfig_GameConfig gameInfo = GameLogic.GameLogicUtil.GetGameConfigTemplate(GameUtil.getHallDataModule().CurSelectedGameConfigId);
        if (gameInfo.GameType == (int)NetMessageCommon.GameType.PrivateMatch || gameInfo.GameType == (int)NetMessageCommon.GameType.PromotionMatch)
        {
            m_objCancelButton.SetActive(false);
        }
        else
        {
            m_objCancelButton.SetActive(true);
        }

        if (m_inviteId != -1)
        {
            // Fills the GameMatchPanelInviteIdPrompt template with the invite id.
            StringTF inviteIdPromptStringTF = GameLocalString.getStringTF("GameMatchPanelInviteIdPrompt", m_inviteId);
            m_textInviteIdPromptText.text = GameLocalString.getStringFromStringTF(inviteIdPromptStringTF);
        }
        else
        {
            m_textInviteIdPromptText.text = string.Empty;
        }


    }

    public override void ClearAll()
    {

    }

    //---------------------------------------------------------------
    public void onButtonCancel()
    {
        // Sends the cancel request on the Zone channel; the view stays open until the server's
        // acknowledgement arrives with cancelled set.
        CWCancelMatchGame cwcCancelMatchGame = new CWCancelMatchGame();
        cwcCancelMatchGame.userId = GameUtil.getAccountDataModule().UserId;
        cwcCancelMatchGame.gameConfigId = GameUtil.getHallDataModule().CurSelectedGameConfigId;
        GameUtil.PostMessage(NetChannel.Zone, cwcCancelMatchGame);

        // Hidden so the button can't be pressed again; a later Refresh shows it again for game
        // types other than private and promotion matches.
        m_objCancelButton.SetActive(false);
    }

    public void SetHeadIcon(int index)
    {
        // Loads the sprite by icon id, so 7 loads "UI/HeadIcon/7". Resources.Load returns null for
        // a missing path, which leaves the image without a sprite.
        Sprite spriteIcon = UnityEngine.Resources.Load(String.Format("UI/HeadIcon/{0}", index), typeof(Sprite)) as Sprite;
        m_imageHeadIcon.sprite = spriteIcon;
    }
}
