/*
 * Covers the screen with four black images around one target, either a UI control or a card avatar
 * on the table. The gap between them leaves only that target exposed, and a click on it ends the
 * current guide step. A Guide_OpenGuideClickMask event carries the guide template id. The id is
 * stored, and a one-frame coroutine checks that it is still current before opening the view.
 * OnOpen then runs Refresh, and OnRefresh and BuildMask locate the target, lay out the images and
 * hook the target's click to GuideHandlerManager.End. A matching Guide_CloseGuideClickMask event
 * unhooks the target, dispatches Guide_ActionFinish and closes the view.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.Networking;
using System.Collections;
using System.Collections.Generic;
using System;
using LocalModels.Bean;
using LocalModels;
using NetMessageCommon;

public class GuideMaskPanelViewModule : ViewModule
{
    /// <summary>
    /// Instance of the mask prefab; OnClose sets it back to null, so the next OnCreate loads a new
    /// instance.
    /// </summary>
    protected GameObject m_panelRoot;
    //对应Guide.xml里面的ID,为了解决这个界面创建的慢导致一个新手引导还未开始另一个就已经开始导致两个都是一样面板的问题  
    public int m_guideTemplateId;
    #region UI控件  
    protected GameObject m_objBlackImageTop;
    protected GameObject m_objBlackImageLeft;
    protected GameObject m_objBlackImageRight;
    protected GameObject m_objBlackImageBottom;
    /// <summary>
    /// The control or card object that was exposed. BuildMaskUI and BuildMaskCardInScene set it,
    /// and the close event reads it to remove the handler that was added.
    /// </summary>
    protected GameObject m_objTargetUI;
    #endregion

    public void onButtonClicked()
    {
        // Every click path ends up here. The toggle and card handlers ignore their arguments and
        // end the guide for the id this mask currently holds.
        Singleton<GuideHandlerManager>.getSingleton().End(m_guideTemplateId);
    }

    public void onToggleClicked(bool selected)
    {
        onButtonClicked();
    }

    public void onCardInSceneClicked(string reason)
    {
        onButtonClicked();
    }

    public override GameObject OnCreate()
    {
        if (m_panelRoot == null)
        {
            m_panelRoot = Instantiate(ResourcesManager.Load("UI/GuideMaskPanel", typeof(GameObject))) as GameObject;
        }
        Dictionary<string, GameObject> allTransform = ViewTools.collectAllGameObjects(m_panelRoot);
        m_objBlackImageTop = allTransform["PG_BlackImageTop"];
        m_objBlackImageLeft = allTransform["PG_BlackImageLeft"];
        m_objBlackImageRight = allTransform["PG_BlackImageRight"];
        m_objBlackImageBottom = allTransform["PG_BlackImageBottom"];
        return m_panelRoot;
    }
    public override void OnOpen()
    {
        Refresh();
    }
    public override void OnClose()
    {
        m_panelRoot = null;
        m_objBlackImageTop = null;
        m_objBlackImageLeft = null;
        m_objBlackImageRight = null;
        m_objBlackImageBottom = null;
        m_objTargetUI = null;
    }
    public override string OnGetModuleName()
    {
        return ViewModuleName.GuideMaskPanelViewModule;
    }
    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
        eventSystem.subscribeEvent(EventIdEnum.Guide_OpenGuideClickMask, this);
        eventSystem.subscribeEvent(EventIdEnum.Guide_CloseGuideClickMask, this);
    }
    public override void OnHandleEvent(EventObject eventObject)
    {
        int eventId = eventObject.m_eventId;
        switch (eventId)
        {
            case EventIdEnum.Guide_OpenGuideClickMask:
                {
                    // The event data has to be a boxed int, because the cast unboxes it.
                    m_guideTemplateId = (int)eventObject.m_eventData;
                    Guide_Guide guideTemplate = LocalModelManager.Instance.GetGuide_GuideModelInstance().GetAllElements().Find(p => p.Id == m_guideTemplateId);
                    // Opening waits one frame through the coroutine, while the click-prevent timer
                    // below starts at once.
                    StartCoroutine("delayOneFrame", m_guideTemplateId);
                    // A configured TalkShowNextButtonDelayTime above zero is used as the delay,
                    // and otherwise 0.5 seconds: 1.2 gives 1.2, while 0 gives 0.5.
                    float delay = guideTemplate.TalkShowNextButtonDelayTime > 0 ? guideTemplate.TalkShowNextButtonDelayTime : 0.5f;
                    Invoke("delayCloseGuideClickMask", delay);
                    break;
                }
            case EventIdEnum.Guide_CloseGuideClickMask:
                {
                    int guideTemplateId = (int)eventObject.m_eventData;
                    // A close for a different guide id throws before anything is unhooked or
                    // closed, so the mask stays bound to its own guide.
                    if (m_guideTemplateId != guideTemplateId)
                    {
                        throw new Exception();
                    }
                    // Toggle is checked before Button, the same order BuildMaskUI uses, so the
                    // handler removed is the one that was added.
                    if (m_objTargetUI != null && m_objTargetUI.GetComponent<Toggle>() != null)
                    {
                        ViewTools.removeToggleEvent(m_objTargetUI, onToggleClicked);
                    }
                    else if (m_objTargetUI != null && m_objTargetUI.GetComponent<Button>() != null)
                    {
                        ViewTools.removeButtonEvent(m_objTargetUI, onButtonClicked);
                    }
                    // Guide_ActionFinish is dispatched before the view closes, while OnClose has
                    // not yet cleared the references.
                    GameUtil.DispatchEvent(EventIdEnum.Guide_ActionFinish, null);
                    CloseThisViewModule();
                    break;
                }
        }
    }
    public void delayCloseGuideClickMask()
    {
        //强行隐藏防点击层  
        Singleton<ViewModuleManager>.getSingleton().closeView(ViewModuleName.GuideClickPreventViewModule, false);
    }
    public IEnumerator delayOneFrame(int guideTemplateId)
    {
        yield return null;
        // If a second open event arrived during the wait, m_guideTemplateId now holds the newer
        // id. The older coroutine logs and throws here, and only the newer one reaches
        // OpenThisViewModule.
        if (guideTemplateId != m_guideTemplateId)
        {
            LogUtil.Error("GuideMask failed. because delay execute, discover the id change. m_guideTemplateId = " + m_guideTemplateId + " guideTemplateId = " + guideTemplateId);
            throw new Exception();
        }
        OpenThisViewModule();
    }
    public override void OnRefresh()
    {
        // The template is looked up again by the stored id on each refresh, rather than passed in
        // from the open event.
        Guide_Guide guideTemplate = LocalModelManager.Instance.GetGuide_GuideModelInstance().GetAllElements().Find(p => p.Id == m_guideTemplateId);
        BuildMask(guideTemplate);
    }
    public void BuildMask(Guide_Guide guideTemplate)
    {
        // Undefined mask types are only logged, so no layout or click handler is set up for them.
        GameObjectType maskType = CheckMaskType(guideTemplate);
        switch (maskType)
        {
            case GameObjectType.GameObjectTypeUI:
                BuildMaskUI(guideTemplate);
                break;
            case GameObjectType.GameObjectTypeCard:
                BuildMaskCardInScene(guideTemplate);
                break;
            default:
                {
                    LogUtil.Error("GameObjectType didn't implement code. id = " + guideTemplate.Id + " GameObjectType = " + maskType);
                    break;
                }
        }
    }
    public override void ClearAll()
    {

    }

    /// <summary>
    /// A card id above zero wins over a panel name. For example, card id 12 with a panel name also
    /// set gives a card mask, and a panel name with card id 0 gives a UI mask.
    /// </summary>
    private GameObjectType CheckMaskType(Guide_Guide guideTemplate)
    {
        //优先响应卡牌,目前的策略是卡牌在桌子上不动就不需要策划在表格里面配置了,和Scene里面的轨道强相关.  
        if (guideTemplate.MaskActionCardId > 0)
        {
            return GameObjectType.GameObjectTypeCard;
        }
        else if (!guideTemplate.MaskUIPanelName.Equals(string.Empty))
        {
            return GameObjectType.GameObjectTypeUI;
        }
        return GameObjectType.GameObjectTypeUndefined;
    }

    protected void BuildMaskUI(Guide_Guide guideTemplate)
    {
        // FindTargetUI has already logged a missing target, so this method returns without laying
        // out the mask or hooking a handler.
        m_objTargetUI = FindTargetUI(guideTemplate.MaskUIPanelName, guideTemplate.MaskUINodeName);
        if (m_objTargetUI == null)
        {
            return;
        }
        RectTransform targetRectTransform = m_objTargetUI.transform as RectTransform;
        Vector3[] conners = new Vector3[] { Vector3.zero, Vector3.zero, Vector3.zero, Vector3.zero };
        // Unity fills the corners as bottom-left, top-left, top-right, bottom-right, and
        // RelayoutMask reads indexes 0, 1 and 2 in that sense.
        targetRectTransform.GetWorldCorners(conners);
        RelayoutMask(guideTemplate, conners);
        // A Toggle takes priority over a Button; a target with neither gets the mask layout but no
        // click handler.
        if (m_objTargetUI.GetComponent<Toggle>() != null)
        {
            ViewTools.subscribeToggleEvent(m_objTargetUI, onToggleClicked);
        }
        else if (m_objTargetUI.GetComponent<Button>() != null)
        {
            ViewTools.subscribeButtonEvent(m_objTargetUI, onButtonClicked);
        }
        else
        {
            LogUtil.Error("The UI which in the action area of mask, didn't have Button or Toggle component. What do you want to do? GuideTemplate id = " + guideTemplate.Id);
        }
    }
    protected void BuildMaskCard(Guide_Guide guideTemplate)
    {
        m_objTargetUI = FindTargetCard(guideTemplate.MaskActionCardId);
        RectTransform targetRectTransform = m_objTargetUI.transform as RectTransform;
        Vector3[] conners = new Vector3[] { Vector3.zero, Vector3.zero, Vector3.zero, Vector3.zero };
        targetRectTransform.GetWorldCorners(conners);
        RelayoutMask(guideTemplate, conners);
        if (m_objTargetUI.GetComponent<Button>() != null)
        {
            ViewTools.subscribeButtonEvent(m_objTargetUI, onButtonClicked);
        }
        else
        {
            LogUtil.Error("The card which in the action area of mask, didn't have Button or Toggle component. What do you want to do? GuideTemplate id = " + guideTemplate.Id);
        }
    }
    protected void BuildMaskCardInScene(Guide_Guide guideTemplate)
    {
        CardAvatar targetCardAvatar = FindTargetCardInScene(guideTemplate.MaskActionCardId);
        if (targetCardAvatar == null)
        {
            return;
        }
        // The card's click is routed to onCardInSceneClicked, with a label carrying the guide id
        // passed as its first argument.
        targetCardAvatar.SetOnClick("guideTemplateId = " + m_guideTemplateId, onCardInSceneClicked);
        m_objTargetUI = targetCardAvatar.gameObject;
        // The card's on-screen rectangle is measured with GuideMask objects excluded and then
        // turned into four corners for RelayoutMask.
        Rect cardRectTransform = GameUtil.GetGameObjectRectOnScreen(m_objTargetUI, ExcepteGameObjectType.GuideMask);
        Vector3[] conners = new Vector3[] { Vector3.zero, Vector3.zero, Vector3.zero, Vector3.zero };
        GameUtil.Rect2WorldCorners(cardRectTransform, conners);
        RelayoutMask(guideTemplate, conners);

    }

    protected GameObject FindTargetUI(string UIPanelName, string UINodeName)
    {
        // GameObject.Find matches only active objects. An empty node name makes the panel itself
        // the target, and otherwise the node is looked up as a child path under the panel.
        GameObject gameObject = GameObject.Find(UIPanelName);
        if (gameObject == null)
        {
            LogUtil.Error("didn't find target UI. name = " + UIPanelName);
            return null;
        }
        GameObject target = gameObject;
        if (!string.IsNullOrEmpty(UINodeName))
        {
            Transform node = gameObject.transform.Find(UINodeName);
            if (node == null)
            {
                LogUtil.Error("didn't find target UI. name = " + UIPanelName + "/" + UINodeName);
                return null;
            }
            target = node.gameObject;
        }
        return target;
    }
    protected GameObject FindTargetCard(int ActionCardId)
    {
        GameObject target = Singleton<ViewModuleManager>.getSingleton().getViewModule<GamePanelViewModule>(ViewModuleName.GamePanelViewModule).findCardGameObject(ActionCardId);
        if (target == null)
        {
            LogUtil.Error("didn't find card in Scene. cardTemplateId = " + ActionCardId);
            return null;
        }
        return target;
    }


    protected CardAvatar FindTargetCardInScene(int ActionCardId)
    {
        CardAvatar target = GameUtil.GetGameTableInScene().FindCardAvatarByTemplateId(ActionCardId);
        if (target == null)
        {
            LogUtil.Error("didn't find card in Scene. cardTemplateId = " + ActionCardId);
            return null;
        }
        return target;
    }

    /// <summary>
    /// Treats the corner coordinates as screen pixels. Each image's position is the centre of its
    /// strip, and its scale is the strip's pixel size divided by 100 and by the panel's own scale.
    /// Top and bottom span the full width; left and right span only the target's height. Example:
    /// screen 1920x1080, panel scale 1, corners (800,400), (800,600), (1100,600). Top goes to
    /// (960,840) with scale (19.2,4.8), left to (400,500) with scale (8,2), right to (1510,500)
    /// with scale (8.2,2), and bottom to (960,200) with scale (19.2,4).
    /// </summary>
    protected void RelayoutMask(Guide_Guide guideTemplate, Vector3[] targetWorldConner)
    {
        int screenWidth = Screen.width;
        int screenHeight = Screen.height;
        float panelScaleX = m_panelRoot.transform.localScale.x;
        float panelScaleY = m_panelRoot.transform.localScale.y;
        const int standardWidth = 100;

        float randomWidth;
        float x;
        float y;
        //Top  
        x = screenWidth / 2;
        y = (screenHeight - targetWorldConner[1].y) / 2 + targetWorldConner[1].y;
        randomWidth = screenWidth / (float)standardWidth / panelScaleX;
        m_objBlackImageTop.transform.position = new Vector3(x, y, 0);
        m_objBlackImageTop.transform.localScale = new Vector3(randomWidth, (screenHeight - targetWorldConner[1].y) / (float)standardWidth / panelScaleY, 1);

        //Left  
        x = targetWorldConner[0].x / 2;
        y = targetWorldConner[0].y + (targetWorldConner[1].y - targetWorldConner[0].y) / 2;
        randomWidth = targetWorldConner[0].x / (float)standardWidth / panelScaleX;
        m_objBlackImageLeft.transform.position = new Vector3(x, y, 0);
        m_objBlackImageLeft.transform.localScale = new Vector3(randomWidth, (targetWorldConner[1].y - targetWorldConner[0].y) / (float)standardWidth / panelScaleY, 1);

        //Right   
        x = (screenWidth - targetWorldConner[2].x) / 2 + targetWorldConner[2].x;
        y = targetWorldConner[0].y + (targetWorldConner[1].y - targetWorldConner[0].y) / 2;
        randomWidth = (screenWidth - targetWorldConner[2].x) / (float)standardWidth / panelScaleX;
        m_objBlackImageRight.transform.position = new Vector3(x, y, 0);
        m_objBlackImageRight.transform.localScale = new Vector3(randomWidth, (targetWorldConner[1].y - targetWorldConner[0].y) / (float)standardWidth / panelScaleY, 1);

        //Bottom  
        x = screenWidth / 2;
        y = targetWorldConner[0].y / 2;
        randomWidth = screenWidth / (float)standardWidth / panelScaleX;
        m_objBlackImageBottom.transform.position = new Vector3(x, y, 0);
        m_objBlackImageBottom.transform.localScale = new Vector3(randomWidth, targetWorldConner[0].y / (float)standardWidth / panelScaleY, 1);
        // A MaskAlpha of zero or more sets the alpha of all four images, reusing the top image's
        // RGB for each; a negative value leaves their colours unchanged.
        if (guideTemplate.MaskAlpha >= 0)
        {
            Color color = m_objBlackImageTop.GetComponent<Image>().color;
            m_objBlackImageTop.GetComponent<Image>().color = new Color(color.r, color.g, color.b, guideTemplate.MaskAlpha);
            m_objBlackImageLeft.GetComponent<Image>().color = new Color(color.r, color.g, color.b, guideTemplate.MaskAlpha);
            m_objBlackImageRight.GetComponent<Image>().color = new Color(color.r, color.g, color.b, guideTemplate.MaskAlpha);
            m_objBlackImageBottom.GetComponent<Image>().color = new Color(color.r, color.g, color.b, guideTemplate.MaskAlpha);
        }
    }
}
