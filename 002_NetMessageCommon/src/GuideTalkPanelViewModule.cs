/*
 * Shows the talk bubble for one guide step, identified by a guide template id. A
 * GuideShowTalkPanel event stores the id and message, opens the view, hides the Next button and,
 * unless the row's delay is -1, schedules ShowNextButton. OnCreate mounts the row's sub-panel
 * prefab and finds the message text inside it, and OnRefresh writes the text and moves the panel
 * by the row's offsets. The OK button ends the guide step through GuideHandlerManager, and
 * GuideCloseTalkPanel destroys the sub-panel and closes the view.
 */
using System;
using LocalModels;
using UnityEngine;
using UnityEngine.UI;

public class GuideTalkPanelViewModule : ViewModule
{

    //  以下的物件嵌在预置体中
    protected GameObject m_panelRoot;
    protected Text m_textMessage;


    /// <summary>
    /// Hidden on each show and revealed by ShowNextButton; clicking it ends the current guide
    /// template.
    /// </summary>
    protected GameObject m_objNextButton;              // "确认"按钮
    protected GameObject m_objContinuePressImage;
    protected GameObject m_SubPanelAnchor;
    
    protected GameObject m_ObjMountedSubPanel;

    protected string m_message;
    /// <summary>
    /// -1 means no guide is set; OnCreate then mounts no sub-panel and leaves m_textMessage unset.
    /// </summary>
    protected int m_guideTemplateId = -1;
    
    //  ViewModules基类中要求实现的接口 =========================================================

    public GuideTalkPanelViewModule()
    {
    }

    public virtual void onButtonOkClicked()
    {
        Singleton<GuideHandlerManager>.getSingleton().End(m_guideTemplateId);
    }
    

    //  创建界面: 在Canvas下创建ViewModule及它的子物件。
    public override GameObject OnCreate()
    {
        //  实例化预置体

        if (m_panelRoot == null)
        {
            // An existing root is reused; since OnClose nulls it, each open after a close
            // instantiates a new one.
            m_panelRoot = Instantiate(ResourcesManager.Load("UI/GuideTalkPanel", typeof(GameObject))) as GameObject;
        }


        //  初始化子物件类成员变量
        
        var allCtrls = ViewTools.collectAllGameObjects(m_panelRoot);

        m_objNextButton = allCtrls["PG_ButtonOk"];
        m_objContinuePressImage = allCtrls["PG_ContinuePressImage"];

        m_SubPanelAnchor = allCtrls["PG_SubPanelAnchor"];

        //  订阅按钮事件委托
        ViewTools.subscribeButtonEvent(m_objNextButton, onButtonOkClicked);
        // If no row matches the id, Find returns null and reading TalkSubPanelPrefab throws
        // NullReferenceException.
        if (m_guideTemplateId != -1)
        {
            var guide_guide =  LocalModelManager.Instance.GetGuide_GuideModelInstance().GetAllElements()
                .Find(delegate(LocalModels.Bean.Guide_Guide p)
                {
                    return p.Id == m_guideTemplateId;
                });
            m_ObjMountedSubPanel = Instantiate(ResourcesManager.Load(guide_guide.TalkSubPanelPrefab, typeof(GameObject))) as GameObject;
            m_ObjMountedSubPanel.transform.SetParent(m_SubPanelAnchor.transform);
            // The sub-panel copies the anchor's local scale so it matches the anchor's size.
            m_ObjMountedSubPanel.transform.localScale = m_SubPanelAnchor.transform.localScale;


            // Children are collected a second time so the mounted sub-panel is included;
            // PG_TextMessage is looked up from this second pass.
            allCtrls = ViewTools.collectAllGameObjects(m_panelRoot);
            m_textMessage = allCtrls["PG_TextMessage"].GetComponent<Text>();
            
        }

        return m_panelRoot;
    }

    //  打开时，如果是之前创建的reuse物件被打开的，
    //  就把当前的状态和数据刷新下，不然新打开什么也没刷新，还显示的上次关闭时的状态。
    public override void OnOpen()
    {
        Refresh();
    }

    //  关闭时，记得重置状态
    public override void OnClose()
    {
        m_panelRoot = null;
        
        m_textMessage = null;

        m_objNextButton = null;
        m_objContinuePressImage = null;
        m_SubPanelAnchor = null;
    }

    public override string OnGetModuleName()
    {
        //  只是用于标记这个ViewModule的名字，没有其他多余作用。
        return ViewModuleName.GuideTalkPanelViewModule;
    }

    //  事件订阅，同一对象不可重复订阅
    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
        //  订阅一个事件
        eventSystem.subscribeEvent(GameEvent.GuideShowTalkPanel, this);
        eventSystem.subscribeEvent(GameEvent.GuideCloseTalkPanel, this); 
    }

    public override void OnHandleEvent(EventObject eventObject)
    {
        switch (eventObject.m_eventId)
        {
            case GameEvent.GuideShowTalkPanel:
            {
                // The id is stored before OpenThisViewModule so OnCreate and OnRefresh look up the
                // same guide row.
                m_guideTemplateId = (int)eventObject.m_eventData;
                var guide_guide =  LocalModelManager.Instance.GetGuide_GuideModelInstance().GetAllElements()
                    .Find(delegate(LocalModels.Bean.Guide_Guide p)
                    {
                        return p.Id == m_guideTemplateId;
                    });
                m_message = guide_guide.TalkContext;
                OpenThisViewModule();
                // These are hidden after opening, because the references are only assigned during
                // creation.
                m_objContinuePressImage.SetActive(false);
                m_objNextButton.SetActive(false);
                if (guide_guide.TalkShowNextButtonDelayTime != -1.0f)
                {
                    // Cancels any pending reveal from an earlier show so that an earlier timer
                    // cannot reveal the new button too soon. Invoke finds the method by its name
                    // string, so renaming ShowNextButton silently stops the reveal.
                    CancelInvoke();
                    Invoke("ShowNextButton", guide_guide.TalkShowNextButtonDelayTime);
                }

                break;
            }
            case GameEvent.GuideCloseTalkPanel:
            {
                var guideTemplateId = (int) eventObject.m_eventData;
                if (m_ObjMountedSubPanel != null)
                {
                    Destroy(m_ObjMountedSubPanel);
                }

                var guide_guide = LocalModelManager.Instance.GetGuide_GuideModelInstance().GetAllElements()
                    .Find(delegate(LocalModels.Bean.Guide_Guide p) { return p.Id == guideTemplateId; });
                // A close for a different template throws. The sub-panel is already destroyed at
                // that point, and the view stays open with its timer still running.
                if (m_guideTemplateId != guideTemplateId)
                {
                    throw new Exception();
                }

                CancelInvoke();
                CloseThisViewModule();
            }


                break;
        }
    }

    //  刷新界面
    public override void OnRefresh()
    {
        m_textMessage.text = m_message;
        
        
        //  设置位置
        var guide_guide =  LocalModelManager.Instance.GetGuide_GuideModelInstance().GetAllElements()
            .Find(delegate(LocalModels.Bean.Guide_Guide p)
            {
                return p.Id == m_guideTemplateId;
            });
        var rectTrans = m_panelRoot.GetComponent<RectTransform>();
        var scaleComponent = m_panelRoot.GetComponent<ScaleComponent>();
        float offsetX = scaleComponent.Design2Current(guide_guide.TalkPanelOffsetX);
        float offsetY = scaleComponent.Design2Current(guide_guide.TalkPanelOffsetY);
        // The scaled offsets are added to the root's current anchored position, not assigned as an
        // absolute position.
        rectTrans.anchoredPosition += new Vector2(offsetX, offsetY);
    }

    //  有些关闭时才需要做的清理操作。对应OnCleanRes()
    //  OnClose后打开其他界面后，为释放内存要清理无用的UI资源。
    public override void ClearAll()
    {
    }

    //  为弹出的消息框写的一些内部方法 =============================================================
    
    protected void ShowNextButton()
    {
        // A delayed call can fire after OnClose has nulled these references, so each one is
        // checked before use.
        if (m_objNextButton != null)
        {
            m_objNextButton.SetActive(true);
        }

        if (m_objContinuePressImage != null)
        {
            m_objContinuePressImage.SetActive(true);
        }
    }
}
