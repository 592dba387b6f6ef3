/*
 * Base for list entries: it owns one instantiated root object, its index and its data, and
 * forwards a click on the root to an optional handler with that index and data. Subclasses fill
 * four hooks. Creation runs OnCreate and then OnRefresh, SetData runs OnSetData and then
 * OnRefresh, and Destory runs OnDestroy before the root is destroyed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


namespace ViewModules.ViewCommon
{
    public abstract class RepeatViewItem
    {
        protected GameObject m_rootGameObject;
        protected int m_index;
        object m_data;
        public delegate void OnClick(int index, object data);
        public OnClick m_click;
        public GameObject RootGameObject 
        {
            get
            {
                return m_rootGameObject;
            }
        }
        public int Index
        {
            get
            {
                return m_index;
            }
            set
            {
                m_index = value;
            }
        }
        public object Data
        {
            get
            {
                return m_data;
            }
        }
        public virtual void Create(GameObject parentGameObject, UnityEngine.Object objPrefab, int index, OnClick clickedHandler = null, object data = null)
        {
            GameObject gameObjectInstantiated = (GameObject)GameObject.Instantiate(objPrefab);
            // Passing false keeps the prefab's local layout under the parent instead of preserving
            // its world position.
            gameObjectInstantiated.transform.SetParent(parentGameObject.transform, false);
            CreateWithInstantiated(parentGameObject, gameObjectInstantiated, index, clickedHandler, data);
        }
        public void CreateWithInstantiated(GameObject parentGameObject, GameObject objInstantiated, int index, OnClick clickedHandler, object data)
        {
            // Index, handler and data are stored before OnCreate so that a subclass can read Data
            // there. Refresh runs last so OnRefresh sees the objects OnCreate looked up. OnSetData
            // is not called here, so data given at creation reaches subclasses only through Data.
            m_rootGameObject = objInstantiated;
            Dictionary<string, GameObject> allGameObjects = ViewTools.collectAllGameObjects(m_rootGameObject);
            m_click = clickedHandler;
            m_index = index;
            m_data = data;
            ViewTools.subscribeButtonEvent(m_rootGameObject, onClicked);
            OnCreate(allGameObjects);

            Refresh();
        }
        public virtual void onClicked()
        {
            if (m_click != null)
            {
                m_click(m_index, m_data);
            }
        }
        public void Destory()
        {
            // The hook runs while the root still exists. Afterwards the root is null, so SetActive
            // and SetGray must not follow a call to Destory.
            OnDestroy();
            GameObject.Destroy(m_rootGameObject);
            m_rootGameObject = null;
        }
        public void Refresh()
        {
            OnRefresh();
        }
        public void SetData(object data)
        {
            m_data = data;
            OnSetData(data);
            Refresh();
        }
        public void SetGray(bool isGray)
        {
            GameUtil.setUIPanelGray(m_rootGameObject, isGray);
        }
        public void SetActive(bool active)
        {
            RootGameObject.SetActive(active);
        }
        protected abstract void OnCreate(Dictionary<string, GameObject> allGameObjects);
        protected abstract void OnRefresh();
        protected abstract void OnSetData(object data);
        protected abstract void OnDestroy();
    }
}
