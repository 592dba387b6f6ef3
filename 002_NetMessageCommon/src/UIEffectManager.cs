/*
 * Builds and tracks UIEffect components for one UI tree. Init finds every UIEffectData under the
 * root, including those on inactive objects, and skips disabled components. On each remaining one
 * it adds and creates a UIEffect, then records it by object name and full path. GetUIEffect and
 * GetUIEffectByFullPath look these records up. Destroy frees each effect and resets the manager so
 * Init can run again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIEffectManager {

    private class UIEffectUnitInfo
    {
        public string gameObjectName;

        public string gameObjectFullPath;

        public UIEffect uiEffect;
    }

    private List<UIEffectUnitInfo> m_uIEffectUnitInfos;

    public void Init(GameObject uiPanelRoot)
    {
        // Init may run only once per Destroy; a second Init throws.
        if (m_uIEffectUnitInfos != null)
        {
            throw new Exception("UIEffectManager has Inited");
        }

        m_uIEffectUnitInfos = new List<UIEffectUnitInfo>();

        var uiEffectDatas = uiPanelRoot.GetComponentsInChildren<UIEffectData>(true);

        foreach (var effectData in uiEffectDatas)
        {
            // A disabled UIEffectData gets no UIEffect and is not recorded, so both lookups return
            // null for it.
            if (!effectData.enabled)
            {
                continue;
            }

            var gameObjectFullPath = GameUtil.GetGameObjectFullPath(effectData.gameObject);
            Debug.Log("UIEffectManager.Init start " + gameObjectFullPath);
            var uiEffect = effectData.gameObject.AddComponent<UIEffect>();
            // Create throws if anything fails, and Init then stops with the effects created so far
            // already recorded.
            uiEffect.Create(effectData.gameObject);

            var uiEffectUnitInfo = new UIEffectUnitInfo();
            uiEffectUnitInfo.gameObjectName = effectData.gameObject.name;
            uiEffectUnitInfo.gameObjectFullPath = GameUtil.GetGameObjectFullPath(effectData.gameObject);
            uiEffectUnitInfo.uiEffect = uiEffect;
            m_uIEffectUnitInfos.Add(uiEffectUnitInfo);

            Debug.Log("UIEffectManager.Init end " + gameObjectFullPath);
        }
    }

    public void Destroy()
    {
        // Needs a prior Init, because the list is null otherwise.
        foreach (var uIEffectUnitInfo in m_uIEffectUnitInfos)
        {
            uIEffectUnitInfo.uiEffect.Destroy();
        }
        m_uIEffectUnitInfos.Clear();
        m_uIEffectUnitInfos = null;
    }

    public UIEffect GetUIEffect(string gameObjectName)
    {
        // Object names need not be unique. Find returns the first record in Init order, so use the
        // full-path lookup when names repeat.
        var d = m_uIEffectUnitInfos.Find(p => p.gameObjectName == gameObjectName);
        if (d == null)
        {
            return null;
        }
        return d.uiEffect;
    }

    public UIEffect GetUIEffectByFullPath(string fullPath)
    {
        // Matches the full path exactly as GameUtil.GetGameObjectFullPath produced it during Init.
        var d = m_uIEffectUnitInfos.Find(p => p.gameObjectFullPath == fullPath);
        if (d == null)
        {
            return null;
        }
        return d.uiEffect;
    }
}
