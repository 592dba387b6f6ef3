/// <summary>
/// 引导提示框
/// </summary>

using LocalModels.Bean;
using NetMessageCommon;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GuideDialogPanelViewModule : ViewModule
{
    /// <summary>
    /// A non-null root is reused by OnCreate. OnClose sets it to null, so the next create
    /// instantiates a new panel.
    /// </summary>
    protected GameObject m_panelRoot;

    protected Text m_ContentTitleText;                                // 旁白标题文本域
    protected Text m_ContentDetailText;                                // 旁白正文文本域
    protected GameObject m_objNextButton;                                 // 下一步按钮
    protected GameObject m_DialogBackImg;                                 // 旁白背景

    /// <summary>
    /// Set by each build event and compared with the end event's id. onButtonOkClicked ends this id
    /// through GuideHandlerManager.
    /// </summary>
    protected int m_guideTemplateId;                                       // 当前处于进行阶段的引导项id

    protected string m_titleText;
    protected string m_detailText;


    /// <summary>
    /// Ends the guide step held in m_guideTemplateId. The view is not closed here; it closes after
    /// the fadeout clip.
    /// </summary>
    public virtual void onButtonOkClicked()
    {
        Singleton<GuideHandlerManager>.getSingleton().End(m_guideTemplateId);
    }

    public override GameObject OnCreate()
    {
        if (m_panelRoot == null)
        {
            m_panelRoot = GameObject.Instantiate(ResourcesManager.Load("UI/GuideDialogPanel", typeof(GameObject))) as GameObject;
        }

        Dictionary<string, GameObject> allGameObjects = ViewTools.collectAllGameObjects(m_panelRoot);

        m_objNextButton = allGameObjects["PG_CloseDlgBtn"];
        m_DialogBackImg = allGameObjects["PG_DialogBackImg"];
        ViewTools.subscribeButtonEvent(m_objNextButton, onButtonOkClicked);
        m_ContentTitleText = allGameObjects["PG_ContentTitle"].GetComponent<Text>();
        m_ContentDetailText = allGameObjects["PG_ContentDetail"].GetComponent<Text>();

        // Must run after m_DialogBackImg is assigned, because it reads that node's fadeout clip.
        registFadeOutAnimEvent();
        return m_panelRoot;
    }

    public override void OnOpen()
    {
        Refresh();
    }

    public override void OnClose()
    {
        m_panelRoot = null;
        m_ContentTitleText = null;
        m_ContentDetailText = null;
        m_objNextButton = null;
    }

    // 返回模块名
    public override string OnGetModuleName()
    {
        return ViewModuleName.GuideDialogPanelViewModule;
    }

    // 订阅事件
    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
        eventSystem.subscribeEvent((int)EventID.ClientApplicationGuideDialogPanelViewModuleBuildDialogYunying, this);
        eventSystem.subscribeEvent((int)EventID.ClientApplicationGuideDialogPanelViewModuleEndDialogYunying, this);
    }

    // 处理事件响应
    public override void OnHandleEvent(EventObject eventObject)
    {
        var eventId = eventObject.m_eventId;

        switch (eventId)
        {
            case (int)EventID.ClientApplicationGuideDialogPanelViewModuleBuildDialogYunying:
                {
                    // Title and detail are stored before the view opens, because OnRefresh copies
                    // them into the text fields.
                    m_guideTemplateId = (int)eventObject.m_eventData;
                    var guideTemplate = LocalModels.LocalModelManager.Instance.GetGuide_GuideModelInstance().GetAllElements().Find((LocalModels.Bean.Guide_Guide p) => { return (p.Id == m_guideTemplateId); });
                    m_titleText = guideTemplate.DialogContentTitle;
                    m_detailText = guideTemplate.DialogContentDetail;
                    OpenThisViewModule();
                    // The next button stays hidden while fade-in plays, and ShowNextButton shows
                    // it after a fixed 3 seconds.
                    m_objNextButton.SetActive(false);
                    AnimationClip adc = (AnimationClip)this.m_DialogBackImg.GetComponent<Animation>().GetClip("fadein");
                    m_DialogBackImg.GetComponent<Animation>().Play(adc.name);

                    // CancelInvoke drops timers left over from an earlier dialog, so they cannot
                    // fire during this one.
                    CancelInvoke();
                    Invoke("ShowNextButton", 3f);
                    // The mask-close delay is TalkShowNextButtonDelayTime when it is above 0, and
                    // 0.5 seconds otherwise. A value of 2 gives 2 s, while 0 or -1 gives 0.5 s.
                    var delayCloseClipTime = guideTemplate.TalkShowNextButtonDelayTime > 0 ? guideTemplate.TalkShowNextButtonDelayTime : 0.5f;
                    Invoke("delayCloseGuideClickMask", delayCloseClipTime);
                }
                break;

            case (int)EventID.ClientApplicationGuideDialogPanelViewModuleEndDialogYunying:
                {
                    var guideTemplateId = (int)eventObject.m_eventData;
                    var guideTemplate = LocalModels.LocalModelManager.Instance.GetGuide_GuideModelInstance().GetAllElements().Find((LocalModels.Bean.Guide_Guide p) => { return (p.Id == guideTemplateId); });
                    // The end event must name the dialog being shown. Any other id throws.
                    if (m_guideTemplateId != guideTemplateId)
                    {
                        throw new System.Exception();
                    }
                    // Playing fadeout leads to doCloseThisView through the animation event
                    // registered in registFadeOutAnimEvent.
                    AnimationClip adc = (AnimationClip)this.m_DialogBackImg.GetComponent<Animation>().GetClip("fadeout");
                    m_DialogBackImg.GetComponent<Animation>().Play(adc.name);
                }
                break;

            default:
                break;
        }
    }

    public override void OnRefresh()
    {
        m_ContentTitleText.text = m_titleText;
        m_ContentDetailText.text = m_detailText;
    }

    public void delayCloseGuideClickMask()
    {
        Singleton<ViewModuleManager>.getSingleton().closeView(ViewModuleName.GuideClickPreventViewModule);
    }

    private void registFadeOutAnimEvent()
    {
        AnimationClip adc = (AnimationClip)this.m_DialogBackImg.GetComponent<Animation>().GetClip("fadeout");
        // The fadeout clip's length is passed with doCloseThisView, so the view closes once
        // fadeout has played.
        AnimationUtil.registAnimationEvent(this.m_DialogBackImg, "fadeout", doCloseThisView, adc.length);
    }

    private void doCloseThisView()
    {
        // Pending ShowNextButton and mask-close timers are cancelled before the view closes.
        CancelInvoke();
        CloseThisViewModule();
    }

    public override void ClearAll()
    { }

    protected void ShowNextButton()
    {
        // The null check covers a timer that fires after OnClose has cleared the button reference.
        if (m_objNextButton != null)
        {
            m_objNextButton.SetActive(true);
        }
    }
}
