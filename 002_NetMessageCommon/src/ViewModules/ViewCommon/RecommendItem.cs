/*
 * Controls one recommendation entry for a RecommendType, showing or hiding the root object and an
 * optional count label according to RecommendDataModule's IsEnable and GetCount for that type. The
 * constructor subscribes to EventBackRecommendCount and refreshes at once. OnHandleEvent refreshes
 * again only when the event's type matches this item's. The subscription stays until destory is
 * called.
 */
using System.Collections.Generic;
using Database;
using GameLogic;
using GameService.ClientServerCommon;
using UnityEngine;
using UnityEngine.UI;

namespace ViewModules.ViewCommon {
    public class RecommendItem : Module {
        protected GameObject m_rootGameObject;
        protected bool m_bGray;
        protected GameObject m_textCount;
	    protected RecommendType m_type;

        public RecommendItem(GameObject rootGameObject,RecommendType type) {
            m_rootGameObject = rootGameObject;
            m_type = type;
            Dictionary<string, GameObject> allGameObjects = ViewTools.collectAllGameObjects(m_rootGameObject);
            if (allGameObjects.ContainsKey("PG_RecommendCount")) {
                m_textCount = allGameObjects["PG_RecommendCount"];
            }

            Singleton<EventSystem>.getSingleton().subscribeEvent(EventID.EventBackRecommendCount, this);
            Refresh();
        }

	    public void destory()
	    {
		    Singleton<EventSystem>.getSingleton().unsubscribeEvent(EventID.EventBackRecommendCount, this);
		    m_rootGameObject = null;
		    m_textCount = null;
	    }
        private void Refresh()
        {
            bool enable = Singleton<DataModuleManager>.getSingleton().getDataModule<RecommendDataModule>(DataModuleName.RecommendDataModule).IsEnable(m_type);
            int count = Singleton<DataModuleManager>.getSingleton().getDataModule<RecommendDataModule>(DataModuleName.RecommendDataModule).GetCount(m_type);
            // A count of -1 hides the label and leaves its text unchanged; any other value, such
            // as 3, is written and shown. The implicit bool test skips the label when it is null,
            // absent from the prefab or cleared by destory.
            if (count != -1 && m_textCount)
            {
                m_textCount.GetComponent<Text>().text = count.ToString();
            }
            if (m_textCount)
            {
                m_textCount.SetActive(count != -1);
            }
            SetEnabled(enable);
        }
		
        public void SetEnabled(bool enabled) {
            // Skipped once destory has cleared the root reference.
            if (m_rootGameObject) {
                m_rootGameObject.SetActive(enabled);
            }
        }

	    public override string OnGetModuleName()
	    {
		    return null;
	    }

	    /// <summary>
	    /// Left empty; this item's subscription is made directly in the constructor.
	    /// </summary>
	    public override void OnSubscribeEvents(EventSystem eventSystem)
	    {
	    }

	    public override void OnHandleEvent(EventObject eventObject)
	    {
            switch (eventObject.m_eventId) {
                case EventID.EventBackRecommendCount: {
                        RecommendType type = (RecommendType)eventObject.m_eventData;
                        // Every item subscribes to the same event, so filtering by type keeps
                        // items of other types from refreshing.
                        if (type == m_type)
                        {
                        Refresh();
                        }
                    }
                    break;
            }
	    }
    }
}
