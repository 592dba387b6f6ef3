/*
 * Plays a timed introductory slideshow for new players and then sends them into a guide match.
 * OnCreate loads the panel prefab, caches its named children, and reads three parallel lists from
 * its ParamList component: picture node names, delays before the next button appears, and
 * auto-advance times. Each ShowNextPicture call shows one picture and schedules name-based Invoke
 * timers for the next button and the next picture. After the last picture, or after the close
 * path, it closes itself and opens the guide stage hall. It then picks the Guide game config with
 * zero diamonds and -1 gold and sends a match request for it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.Networking;
using System.Collections.Generic;
using System.Linq;
using NetMessageCommon.Protobuf;
using NetMessageCommon;
using System;
using System.Linq.Expressions;
using LocalModels.Bean;
using LocalModels;

/// <summary>
/// 新手引导界面
/// </summary>
class GuideLeadPanelViewModule : ViewModule
{
    /// <summary>
    /// Lookup of the prefab's children by name; filled once in OnCreate and used to resolve every
    /// fixed node and every picture name.
    /// </summary>
    private Dictionary<string, GameObject> allGameObjects;

    private GameObject m_GameRuleShow;
    private GameObject m_BeforeGuideMsg;
    private GameObject m_BeforeGuideBook;
    /// <summary>
    /// Parallel lists read from ParamList: entry i of m_pictures, m_intervals and m_waitTimes all
    /// describe the same picture, and ShowNextPicture indexes all three with m_curShowPictureIndex.
    /// </summary>
    private List<string> m_pictures;
    private List<float> m_intervals;
    private List<int> m_waitTimes;
    private List<GameObject> m_pictureGameObjects;
    private int m_curShowPictureIndex;
    private GameObject m_nextPictureButton;
    private GameObject m_CloseButton;
    private GameObject m_BeforeGuideCloseButton;

    private int m_curSelectedGameConfigId;
    public int CurSelectedGameConfigId
    {
        get { return m_curSelectedGameConfigId; }
    }
    public override string OnGetModuleName()
    {
        return ViewModuleName.GuideLeadPanelViewModule;
    }

    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
        eventSystem.subscribeEvent(EventIdEnum.OwnUserChanged, this);
    }
    public override void OnHandleEvent(EventObject eventObject)
    {
        int eventId = eventObject.m_eventId;
        switch (eventId)
        {
            case EventIdEnum.OwnUserChanged:
                {
                    this.Refresh();
                    break;
                }
            default:
                break;
        }
    }


    public override GameObject OnCreate()
    {
        UnityEngine.Object obj = ResourcesManager.Load("UI/GuideLeadPanel", typeof(GameObject));
        GameObject go = UnityEngine.Object.Instantiate(obj) as GameObject;

        allGameObjects = ViewTools.collectAllGameObjects(go);

        m_GameRuleShow = allGameObjects["PG_GameRuleShow"];
        m_CloseButton = allGameObjects["PG_CloseButton"];
        m_BeforeGuideMsg = allGameObjects["PG_BeforeGuideMsg"];
        m_BeforeGuideBook = allGameObjects["PG_BeforeGuideBook"];
        //缓存所有需要轮播的图片,时间  
        ParamList ps = go.GetComponent<ParamList>();
        // Each picture name must be the name of a child object, because the dictionary indexer
        // below throws if the key is missing.
        m_pictures = ps.m_stringParams1.ToList();
        m_intervals = ps.m_floatParams1.ToList();
        m_waitTimes = ps.m_intParams1.ToList();
        m_pictureGameObjects = new List<GameObject>();
        foreach (string picture in m_pictures)
        {
            Debug.Log("GuideLeadPanelViewModule init pictures. pictureName = " + picture);
            GameObject picGameObject = allGameObjects[picture];
            m_pictureGameObjects.Add(picGameObject);
        }
        // Starting at -1 makes the first ShowNextPicture call show picture 0.
        m_curShowPictureIndex = -1;
        m_nextPictureButton = allGameObjects["PG_ShowNextButton"];
        m_BeforeGuideCloseButton = allGameObjects["PG_BeforeGuideCloseButton"];

        ViewTools.subscribeButtonEvent(m_CloseButton, onButtonClose);
        ViewTools.subscribeButtonEvent(m_nextPictureButton, ShowNextPicture);
        ViewTools.subscribeButtonEvent(m_BeforeGuideCloseButton, onBeforeGuidMaskBtnClick);

        return go;
    }
    public override void OnOpen()
    {
        // Hides every picture, so the ShowNextPicture call that follows leaves exactly one
        // visible.
        m_pictureGameObjects.ForEach(delegate (GameObject p) { p.SetActive(false); });
        m_GameRuleShow.SetActive(false);
        m_BeforeGuideMsg.SetActive(false);
        ShowNextPicture();
        m_BeforeGuideCloseButton.SetActive(false);
        // The book's text-show clip plays on open; onBeforeGuidMaskBtnClick later plays the
        // matching close clip on the same Animation component.
        AnimationClip AC1 = m_BeforeGuideBook.GetComponent<Animation>().GetClip("beforeGuideTextShow");
        m_BeforeGuideBook.GetComponent<Animation>().Play(AC1.name);
    }

    public override void OnClose()
    {
        //关闭UI解除绑定界面对象，所以需要置空
        m_pictureGameObjects.Clear();
        m_nextPictureButton = null;
    }
    public override void OnRefresh()
    {
    }
    public override void ClearAll()
    {

    }


    protected void showBeforeGuidMaskBtn()
    {
        m_BeforeGuideCloseButton.SetActive(true);
    }
    protected void onBeforeGuidMaskBtnClick()
    {
        AnimationClip AC1 = m_BeforeGuideBook.GetComponent<Animation>().GetClip("beforeGuideTextClose");
        m_BeforeGuideBook.GetComponent<Animation>().Play(AC1.name);
        // The close animation gets half a second before onButtonClose starts its own 4 second
        // delay, so closing this way takes about 4.5 seconds.
        Invoke("onButtonClose", 0.5f);
    }
    protected void showCloseBtn()
    {
        m_CloseButton.SetActive(true);
        AnimationClip AC1 = m_CloseButton.GetComponent<Animation>().GetClip("closebtnfadein");
        m_CloseButton.GetComponent<Animation>().Play(AC1.name);
    }




    protected void ShowNextPicture()
    {

        // Both pending timers are cancelled first so that a manual click does not leave the
        // previous picture's timers to fire and skip the picture shown next.
        CancelInvoke("ShowNextButton");
        CancelInvoke("ShowNextPicture");

        // Closes once the index would pass the last picture: with 3 pictures and index 2, 3 <= 3
        // ends the slideshow instead of showing an index 3.
        if (m_pictures.Count == 0 || m_pictures.Count <= m_curShowPictureIndex + 1)
        {
            closeThisUI();
        }
        else
        {
            m_curShowPictureIndex++;

            for (int i = 0; i < m_pictureGameObjects.Count; i++)
            {
                m_pictureGameObjects[i].SetActive(i == m_curShowPictureIndex);
            }
            m_nextPictureButton.SetActive(false);
            // Example: an interval of 2 and a wait time of 5 show the next button after 2 seconds
            // and advance on their own after 5, unless the button is clicked first.
            Invoke("ShowNextButton", m_intervals[m_curShowPictureIndex]);
            Invoke("ShowNextPicture", m_waitTimes[m_curShowPictureIndex]);
        }
    }

    protected void ShowNextButton()
    {
        m_nextPictureButton.SetActive(true);
    }

    protected void closeThisUI()
    {
        // Closes this view before pushing the hall view and sending the match request.
        CloseThisViewModule();
        Singleton<ViewModuleManager>.getSingleton()
            .OpenAndPushViewModule(ViewModuleName.GuideStageHallPanelViewModule);
        EnterGameGuideRoom();
    }

    public void onButtonClose()
    {
        m_BeforeGuideMsg.SetActive(false);
        GameUtil.PlaySound("GuideLeadStart02",false);
        // Hides the message and plays the start sound, then waits 4 seconds before closeThisUI
        // runs.
        Invoke("closeThisUI", 4f);
    }

    public void EnterGameGuideRoom()
    {
        m_curSelectedGameConfigId = FindGameConfigId(GameType.Guide, -1, 0);
        SendMatchGame(m_curSelectedGameConfigId);
    }

    private int FindGameConfigId(GameType gameType, int entryConditionGold, int entryConditionDiamond)
    {
        // Returns the Id of the first config, in the hall module's ordered list, whose template
        // matches the game type, diamond condition and gold condition passed in.
        return GameUtil.getHallDataModule().GameConfigTempOrdered.Find(
            p => (GameUtil.GetGameConfigTemplate(p.Id).GameType == (int)gameType &&
                    GameUtil.GetGameConfigTemplate(p.Id).EntryConditionDiamond == entryConditionDiamond &&
                    GameUtil.GetGameConfigTemplate(p.Id).EntryConditionGold == entryConditionGold)).Id;
    }
    private void SendMatchGame(int gameConfigId)
    {
        // The selected id is stored on the hall module as well as here, so the game UI sees which
        // config was matched; the match panel opened by the send reads it.
        GameUtil.getHallDataModule().CurSelectedGameConfigId = gameConfigId;
        GameUtil.getHallDataModule().SendMatchGame(gameConfigId, ConstantUtil.IntInvalid);
        GameUtil.DispatchEvent(EventIdEnum.Game_SwitchToGameUI, true);
    }
}
