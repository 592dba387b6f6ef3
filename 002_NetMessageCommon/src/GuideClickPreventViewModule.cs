/*
 * A click-blocking mask that opens itself when a guide hint is built in a game whose configuration
 * uses the guide trust type. It listens to the same hint-build event as GuideHintPanelViewModule
 * and has no buttons of its own. GuideDialogPanelViewModule closes it by name in
 * delayCloseGuideClickMask.
 */
using System;
/// <summary>
/// 引导过程中截断点击的遮罩
/// </summary>
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

class GuideClickPreventViewModule : ViewModule
{
    private Dictionary<string, GameObject> allGameObjects;
    public override string OnGetModuleName()
    {
        return ViewModuleName.GuideClickPreventViewModule;
    }

    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
        eventSystem.subscribeEvent((int)(EventID.ClientApplicationGuideHintPanelViewModuleBuildHintYunying), this);
    }

    public override void OnHandleEvent(EventObject eventObject)
    {
        var id = eventObject.m_eventId;
        switch (id)
        {
            case (int)EventID.ClientApplicationGuideHintPanelViewModuleBuildHintYunying:
                {
                    {
                        int gameConfigId = GameUtil.getGameDataModule().GameConfigId;
                        // An id of 0 is skipped, so no template lookup happens when no game
                        // configuration is set.
                        if (gameConfigId != 0)
                        {
                            // Only configurations whose NpcTrustAiLevel equals the guide trust
                            // type open the mask. Other games ignore the event.
                            if (GameUtil.GetGameConfigTemplate(gameConfigId).NpcTrustAiLevel == (int)NetMessageCommon.EGameTrustType.eGameTrustTypeGuide)
                            {
                                OpenThisViewModule();
                            }
                        }
                    }
                    break;
                }

            default:
                break;
        }
    }

    public override GameObject OnCreate()
    {
        UnityEngine.Object pack = ResourcesManager.Load("UI/GuidClickPreventPanel", typeof(GameObject));
        GameObject gameObject = GameObject.Instantiate(pack) as GameObject;
        allGameObjects = ViewTools.collectAllGameObjects(gameObject);
        return gameObject;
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
    { }
}
