/*
 * Shows a static UI effect demo. OnCreate instantiates the demo panel prefab and returns its root;
 * the module subscribes to no events and keeps no state, so opening, closing and refreshing do
 * nothing.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using XModel;
using NetMessageCommon;

public class UIEffectDemoPanelViewModule : GameControllerModule.ViewModule
{    
    public override string OnGetModuleName()
    {
        return ViewModuleName.UIEffectDemoPanelViewModule;
    }

    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
    }

    public override void OnHandleEvent(EventObject eventObject)
    {      
    }

    public override GameObject OnCreate()
    {
        UnityEngine.Object obj = ResourcesManager.Load("UI/UIEffectDemoPanel", typeof(GameObject), false);
        // The cast throws InvalidCastException if the loaded asset is not a GameObject.
        GameObject root = (GameObject)UnityEngine.Object.Instantiate(obj);

        Dictionary<string, GameObject> allGameObjects = ViewTools.collectAllGameObjects(root);

        return root;
    }

    public override void OnOpen()
    {
    }

    public override void OnClose()
    {
    }

    public override void OnRefresh()
    {
    }

    override public void ClearAll()
    {
        
    }
}
