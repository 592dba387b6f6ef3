/*
 * Holds data modules as Unity components on one generated GameObject, keyed by module name, and
 * gives each module a reference back to its manager. Init must run before registerDataModule<T>,
 * because the components are added to the root object that Init creates. Each module subscribes to
 * the specific EventSystem if one has been set, and otherwise to the global singleton.
 * Unregistering makes the same choice at the time it is called. unregisterAll destroys the
 * components, removes their observers, clears the registry and finally destroys the root object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class DataModule : Module
{
    private DataModuleManager m_dataModuleManagerRef = null;

    public DataModuleManager DataModuleManagerRef
    {
        get { return m_dataModuleManagerRef; }
    }

    public void SetDataModuleManager(DataModuleManager dataModuleManagerRef)
    {
        m_dataModuleManagerRef = dataModuleManagerRef;
    }
}

/// <summary>
/// 数据模块管理
/// </summary>
public class DataModuleManager : RegisterAble<String, DataModule>
{
    public static DataModuleManager Instance
    {
        get { return Singleton<DataModuleManager>.getSingleton(); }
    }

    private GameObject m_rootGameObject = null;
    private EventSystem m_specificEventSystem = null;

    public void Init(GameObject parentGameObject)
    {
        m_rootGameObject = new GameObject();
        // The random Guid keeps root object names distinct when several managers exist: the name
        // is the prefix followed by a 36-character dashed hex string, until ChangeName replaces
        // it.
        m_rootGameObject.name = "DataModuleManager_" + Guid.NewGuid().ToString();
        m_rootGameObject.transform.SetParent(parentGameObject.transform);
    }

    /// <summary>
    /// 使用非Guid的名字可以提高查看效率
    /// </summary>
    public void ChangeName(string name)
    {
        m_rootGameObject.name = "DataModuleManager_" + name;
    }

    public void SetSpecificEventSystem(EventSystem eventSystem)
    {
        m_specificEventSystem = eventSystem;
    }

    private void registerDataModule(DataModule dataModule)
    {
        // The back-reference is already in place when OnSubscribeEvents runs below.
        dataModule.SetDataModuleManager(this);
        register(dataModule.OnGetModuleName(), dataModule);
        // The event system is chosen on each call, so modules registered before
        // SetSpecificEventSystem subscribed to the global system.
        if (m_specificEventSystem == null)
        {
            dataModule.OnSubscribeEvents(Singleton<EventSystem>.getSingleton());
        }
        else
        {
            dataModule.OnSubscribeEvents(m_specificEventSystem);
        }

    }

    public T registerDataModule<T>() where T : DataModule
    {
        T module = m_rootGameObject.AddComponent<T>();
        module.enabled = true;
        DataModule dataModule = module as DataModule;
        registerDataModule(dataModule);
        return module;
    }

    public void unregisterDataModule(DataModule dataModule)
    {
        unregister(dataModule.OnGetModuleName());
        if (m_specificEventSystem == null)
        {
            Singleton<EventSystem>.getSingleton().unregisterByEventObserver(dataModule);
        }
        else
        {
            m_specificEventSystem.unregisterByEventObserver(dataModule);
        }
    }

    public T getDataModule<T>(String name) where T : DataModule
    {
        return (T) getByKey(name);
    }

    public override void unregisterAll()
    {
        Dictionary<String, DataModule>.KeyCollection keys = getAllKeys();
        foreach (String key in keys)
        {
            DataModule viewModule = getDataModule<DataModule>(key);
            MonoBehaviour monoBehaviour = viewModule as MonoBehaviour;
            if (monoBehaviour != null)
            {
                // Unity defers Destroy until the end of the frame, so the module object is still
                // usable for the observer removal that follows.
                UnityEngine.Object.Destroy(viewModule);
            }
            if (m_specificEventSystem == null)
            {
                Singleton<EventSystem>.getSingleton().unregisterByEventObserver(viewModule);
            }
            else
            {
                m_specificEventSystem.unregisterByEventObserver(viewModule);
            }
        }

        base.unregisterAll();

        // Destroying the root also destroys anything still attached to it, so Init has to run
        // again before more modules can be registered.
        UnityEngine.Object.Destroy(m_rootGameObject);
    }
     
}
