/*
 * Shows queued server system notifications as a scrolling marquee. OnHandleEvent queues each
 * incoming notification unless a load test is running. PopCheck takes the oldest one once no
 * marquee is still open, measures its visible length and opens the module. Update slides the text
 * left each frame at a speed scaled to screen width, and snaps it back to the right each time it
 * passes the computed left limit. After SHOW_TIMES passes it closes the module, and OnClosed runs
 * PopCheck again, so the queue drains one notification per showing.
 */
using UnityEngine;
using ViewModules;
using UnityEngine.UI;
using System.Collections.Generic;
using GameLogic;
using NetMessageCommon;
using LocalModels.Bean;
using LocalModels;

public class MarqueeViewModule: ViewModule {
    protected GameObject m_panelRoot;
    protected Text m_textContext;
    private ViewModule m_currentShowView;
    public SystemNotification m_currentSystemNotification;
    public List<SystemNotification> m_systemNotifications = new List<SystemNotification>();
    protected GameObject m_textobj;
    protected float m_moveSpeed;
    protected float m_LeftOffSet;
    /// <summary>
    /// Starting x for every pass; Update snaps the text back here after it crosses m_LeftOffSet.
    /// </summary>
    protected float m_RightOffSet = DEFAULT_POS;
    /// <summary>
    /// Passes finished for the current notification; reset when the limit is reached and again in
    /// OnClose.
    /// </summary>
    protected int m_ShowTimes = 0;
    protected int m_stringLength;


    public static readonly int SHOW_TIMES = 3; //无暂停的字符滚动次数
    public static readonly float DEFAULT_POS = 734f;

    /// <summary>
    /// The left stop point moves further left as the text gets longer: strLen 6 gives -6 ×
    /// 23.333334 + 106, about -34.
    /// </summary>
    public float CalculateOffset(int strLen)
    {
        float a = -1f * (23.333334f * strLen) + 106f;
        return a;
    }

    /// <summary>
    /// Speed in local units per second, proportional to screen width: a width of 1920 gives about
    /// 100. The value is also cached in m_moveSpeed.
    /// </summary>
    public float MoveSpeed ()
    {
        float a = 0.052083332f;

        m_moveSpeed = a * Screen.width;

        return m_moveSpeed;
    }

    /// <summary>
    /// m_textobj is null after onClose, which stops the scrolling.
    /// </summary>
    void Update () {
        if(m_textobj!= null)
        {
            Vector3 pos = this.m_textobj.transform.localPosition;
            if (pos.x >= m_LeftOffSet)
            {
                m_textobj.transform.Translate(Vector3.left * MoveSpeed() *Time.deltaTime, Space.Self);
            }
            else
            {
                // Crossing the limit counts one pass; with SHOW_TIMES at 3 the module closes on
                // the third pass. The position still resets so a reopened view starts from the
                // right.
                m_ShowTimes++;
                if(m_ShowTimes >= SHOW_TIMES)
                {
                    m_ShowTimes = 0;
                    CloseThisViewModule();
                }
                // m_textContext is on the same PG_TextMessage object, so y and z are kept and only
                // x jumps back.
                m_textobj.transform.localPosition = new Vector3(m_RightOffSet, this.m_textContext.transform.localPosition.y, this.m_textContext.transform.localPosition.z);
            }
        }
    }

    public void onOpen()
    {
        
    }

    public void onClose()
    {
        m_panelRoot = null;
        m_textobj = null;
    }
    

    public override GameObject OnCreate()
    {
        m_panelRoot = Instantiate(ResourcesManager.Load("UI/MarqueePanel", typeof(GameObject), false)) as GameObject;

        Dictionary<string, GameObject> allGameObject = ViewTools.collectAllGameObjects(m_panelRoot);

        m_textContext = allGameObject["PG_TextMessage"].GetComponent<Text>();
        m_textobj = allGameObject["PG_TextMessage"];
        return m_panelRoot;
    }

    public override void OnOpen()
    {
        Refresh();
    }

    public override void OnClosed()
    {
        PopCheck();
    }

    public override void OnClose()
    {
        // Clears the text and pass count so the next notification starts fresh.
        m_textContext.text = null;
        m_ShowTimes = 0;
        
    }

    public override string OnGetModuleName()
    {
        return ViewModuleName.MarqueeViewModule;
    }

    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
        eventSystem.subscribeEvent((int)Define.GameEvent.OnReceiveOneSystemNotification, this);
        eventSystem.subscribeEvent((int)Define.GameEvent.OnRecvServerAckPlayerActionRecord, this);
    }

    public override void OnHandleEvent(EventObject eventObject)
    {
        int eventId = eventObject.m_eventId;
        if (eventId != (int)Define.GameEvent.OnReceiveOneSystemNotification)
        {
            if (eventId != (int) Define.GameEvent.OnRecvServerAckPlayerActionRecord)
            {
                
            }
            else
            {
                long likeHallDataEventTime = GameUtil.getAccountDataModule().ActionRecord[ActionRecordKey.PAR_VIEW_LIKE_HALL_TIMESTAMP];
                long curHallDataEventTimes = GameUtil.getAccountDataModule().ActionRecord[ActionRecordKey.PAR_VIEW_HALL_TIMES];
                if (likeHallDataEventTime == 0 || curHallDataEventTimes <= 1)
                {
                    CloseThisViewModule();
                }
            }              
            
        }
        else
        {
            SystemNotification systemNotification = eventObject.m_eventData as SystemNotification;
            // Notifications that arrive while the load-test controller is running are dropped, not
            // queued.
            if (Singleton<LoadTestController>.getSingleton().Running == false)
            {
                m_systemNotifications.Add(systemNotification);
                PopCheck();
            } 
            
        }
        
    }

    public override void OnRefresh()
    {
        // Opens the view when the current notification is not a marquee or the game control panel
        // is not open. The text is set either way, so PopCheck must already have assigned
        // m_currentSystemNotification.
        if (m_currentSystemNotification.systemNotificationType != SystemNotificationType.Marquee
            || !Singleton < ViewModuleManager>.getSingleton().isOpened(ViewModuleName.GameControlPanelViewModule))
        {
            OpenThisViewModule();
        }

        m_textContext.text = m_currentSystemNotification.context;
    }

    void PopCheck()
    {
        // A marquee still on screen blocks the queue; the next entry is taken only once that view
        // reports closed.
        if(m_currentShowView != null)
        {
            if(Singleton<ViewModuleManager>.getSingleton().isOpened(m_currentShowView.OnGetModuleName()))
                return;
        }
        
        if (m_systemNotifications.Count > 0)
        {
            //首先重置位置信息
            
            m_currentSystemNotification = m_systemNotifications[0];
            // Red colour tags are stripped so only visible characters count toward the scroll
            // distance: "<color=#ff0000>Hi</color> all" measures 6.
            string recode1 = m_currentSystemNotification.context.Replace("<color=#ff0000>", string.Empty);
            string recode = recode1.Replace("</color>", string.Empty);
            m_stringLength = recode.Length;
            m_LeftOffSet = CalculateOffset(m_stringLength);
            m_systemNotifications.RemoveAt(0);
            ShowNotification();
        }
    }

    void ShowNotification()
    {
        // Non-marquee notifications are skipped and PopCheck recurses to the next queued one, so a
        // run of such entries is used up in a single call.
        if (m_currentSystemNotification.systemNotificationType == SystemNotificationType.Marquee)
        {
            m_currentShowView = this;
            OpenThisViewModule();
        }
        else
        {
            PopCheck();
        }
    }

    public override void ClearAll()
    {
    }



}
