using System;
using UnityEngine;

/// <summary>
/// 文件加载模块管理
/// Keeps the file loader modules by name. Each is a component on one root object under the
/// launcher, so its Update and coroutines run; modules are not Init()ed, their loads start through
/// StartLoad. Before Init and registration a lookup gives null.
/// </summary>
public class FileLoaderModuleManager : RegisterAble<String, FileLoaderModule>
{
    public static FileLoaderModuleManager Instance
    {
        get { return Singleton<FileLoaderModuleManager>.getSingleton(); }
    }

    private GameObject m_rootGameObject = null;

    public void Init(GameObject parentGameObject)
    {
        m_rootGameObject = new GameObject();
        m_rootGameObject.name = "FileLoaderModuleManager";
        m_rootGameObject.transform.SetParent(parentGameObject.transform);
    }

    public T RegisterFileLoaderModule<T>() where T : FileLoaderModule
    {
        T module = m_rootGameObject.AddComponent<T>();
        module.enabled = true;
        register(module.OnGetModuleName(), module);
        module.OnSubscribeEvents(Singleton<EventSystem>.getSingleton());
        return module;
    }

    public T GetFileLoaderModule<T>(String name) where T : FileLoaderModule
    {
        return getByKey(name) as T;
    }
}
