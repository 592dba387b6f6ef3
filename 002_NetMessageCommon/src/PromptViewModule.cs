/*
 * Plays a short animated notice whose text comes from a localized StringTF event or a plain system
 * message string. showPrompt opens and refreshes the panel, plays the animation's default clip,
 * and schedules stopPrompt for when the clip ends. It also starts a one-second coroutine that
 * fires the ShowPrompt trigger and can block socket receive dispatch while the notice plays.
 * stopPrompt stops the animation, closes the panel and unblocks dispatch.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using NetMessageCommon;
using System.Collections.Generic;



public class PromptViewModule : ViewModule
{
    protected GameObject m_panelRoot;
    protected Text m_textObj;
    protected Animation m_animation;
    protected AnimationClip m_animationClip;
    public string m_text;


    public PromptViewModule()
    {

    }


    /// <summary>
    /// Runs as a coroutine: waits one second after the notice starts, then fires
    /// TriggerTypeShowPrompt.
    /// </summary>
    public IEnumerator doTriggerTypeShowPrompt()
    {
        yield return new WaitForSeconds(1f);
        Singleton<TriggerHandlerManager>.getSingleton().Trigger(TriggerType.TriggerTypeShowPrompt);
    }

    protected void showPrompt(bool BlockSocket = true)
    {
        OpenThisViewModule();
        Refresh();
        // If the animation is already playing, only the text changes; the clip, the scheduled stop
        // and the trigger are not restarted, so the earlier stop time still applies.
        if (Singleton<ViewModuleManager>.getSingleton().isOpened(OnGetModuleName()) && !m_animation.isPlaying)
        {
            m_animation.Play(m_animation.clip.name);//播放动画剪辑
            // The delay equals the clip length, so the panel closes when the clip finishes.
            Invoke("stopPrompt", m_animation.clip.length);//延时处理 
            // StartCoroutine by string name depends on the method keeping the name
            // doTriggerTypeShowPrompt.
            this.StartCoroutine("doTriggerTypeShowPrompt");
            GameUtil.setSocketClientBlockReciveDispatch(BlockSocket);
        }

    }
    public void showPromptForSystemMessage(string message, bool BlockSocket = true)
    {
        this.m_text = message;
        // BlockSocket decides whether dispatch is blocked while the notice plays.
        showPrompt(BlockSocket);
    }

    protected void stopPrompt()
    {
        m_animation.Stop();
        CloseThisViewModule();
        // Cancels any other pending stopPrompt calls, so an early stop does not trigger a second
        // close.
        CancelInvoke("stopPrompt");
        // Always unblocks dispatch, even when the prompt was shown with BlockSocket false.
        GameUtil.setSocketClientBlockReciveDispatch(false);
    }

    void Update()
    {

    }

    public void onOpen()
    {

    }

    public void onClose()
    {
        m_panelRoot = null;
        m_textObj = null;
        m_animation = null;
        m_animationClip = null;
    }

    public override GameObject OnCreate()
    {
        // Instantiates a new prefab on each create and sets the AffectChildrenGameObject alpha to
        // 0 before use.
        m_panelRoot = GameObject.Instantiate(ResourcesManager.Load("UI/PromptPanel", typeof(GameObject), false)) as GameObject;
        m_animation = m_panelRoot.GetComponent<Animation>();
        m_panelRoot.GetComponent<AffectChildrenGameObject>().m_alpha = 0;//给AffectChildrenGameObject对象的变量 赋值
        Dictionary<string, GameObject> dicGameObjects = ViewTools.collectAllGameObjects(m_panelRoot);
        GameObject textObj = dicGameObjects["PG_TextMessage"];
        m_textObj = textObj.GetComponent<Text>();

        return m_panelRoot;
    }

    public override void OnOpen()
    {
    }

    public override void OnClose()
    {
    }

    public override String OnGetModuleName()
    {
        return ViewModuleName.PromptViewModule;
    }
    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
        eventSystem.subscribeEvent((int)LocalEventType.LocalEventType_ShowPrompt, this);
    }
    public override void OnHandleEvent(EventObject eventObject)
    {
        int eventId = eventObject.m_eventId;
        if (eventId == (int)LocalEventType.LocalEventType_ShowPrompt)
        {
            // Direct cast, so event data of any other type throws InvalidCastException; these
            // prompts always block socket dispatch.
            StringTF stringTF = (StringTF)eventObject.m_eventData;
            m_text = GameLogic.GameLocalString.getStringFromStringTF(stringTF);
            showPrompt(true);
        }
    }

    public override void OnRefresh()
    {
        m_textObj.text = m_text;
    }
    public override void ClearAll()
    {

    }
}
