/*
 * Shows the first-completion reward of the current game configuration and leads back to the hall.
 * Each refresh reads GameConfigId from the game data module and writes that template's
 * FirstCompleteReward into the text field. The return button closes the view and activates
 * InHallState.
 */
using GameLogic;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Guide_Guide = LocalModels.Bean.Guide_Guide;
using LocalModels.Bean;
using LocalModels;
using Helper;
using NetMessageCommon;
using ViewModules.ViewCommon;

/// <summary>
/// 新手有礼
/// </summary>
class GuideAwardViewModule :ViewModule
{
    private Dictionary<string, GameObject> allGameObjects;
    private GameObject m_Award_Content;
    public override string OnGetModuleName()
    {
        return ViewModuleName.GuideAwardViewModule;
    }

    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
    }

    public override void OnHandleEvent(EventObject eventObject)
    {
        
    }

    public override GameObject OnCreate()
    {
        UnityEngine.Object pack = ResourcesManager.Load("UI/GuideAewardPanel", typeof(GameObject));
        GameObject gameObject = GameObject.Instantiate(pack) as GameObject;
        allGameObjects = ViewTools.collectAllGameObjects(gameObject);
        m_Award_Content = allGameObjects["PG_Award_Content"];
        ViewTools.subscribeButtonEvent(allGameObjects["PG_ReturnButton"], onReturnButtonClick);

        return gameObject;
    }

    public override void OnOpen()
    {
        // The sound plays on every open, before the reward text is refreshed.
        GameUtil.PlaySound("UI/jiesuanyinxiao");
        Refresh();
    }

    public override void OnClose()
    {
    }

    public override void OnRefresh()
    {
        int gameConfigId = GameUtil.getGameDataModule().GameConfigId;
        // The reward is shown with its plain ToString value, and no formatting or localized text
        // is applied here.
        m_Award_Content.GetComponent<Text>().text = GameUtil.GetGameConfigTemplate(gameConfigId).FirstCompleteReward.ToString();
    }

    public override void ClearAll()
    { }

    public void onReturnButtonClick()
    {
        CloseThisViewModule();
        FiveGameApp.getSingleton().StateManager.ActiveState(StateName.InHallState);
    }
}
