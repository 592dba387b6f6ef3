/*
 * Base for UI panels that subclasses build, open, close and refresh, with ViewModuleManager
 * tracking which views are open. Create must run before Open, because Open builds a
 * UIEffectManager on PanelRoot. Close destroys that manager, so each Close relies on an earlier
 * Open. After SetNeedTrackPage, Open and Close also report page begin and page end under the
 * module name.
 */
using UnityEngine;

public abstract class ViewModule : Module
{
    private bool m_needTrackPage = false;
    public abstract GameObject OnCreate();
    public abstract void OnOpen();
    public abstract void OnClose();
    public abstract void OnRefresh();
    public abstract void ClearAll();

    private GameObject m_panelRoot = null;
    /// <summary>
    /// 界面根节点
    /// </summary>
    public GameObject PanelRoot
    {
        get { return m_panelRoot; }
    }


    private UIEffectManager m_uiEffectManager = null;
    /// <summary>
    /// 界面资源引用
    /// </summary>
    public UIEffectManager UIEffectManager
    {
        get { return m_uiEffectManager; }
    }

    public void Refresh()
    {
        //ViewModuleManager is AllOpenStop Refresh Can't work;
        if (Singleton<ViewModuleManager>.getSingleton().isOpened(OnGetModuleName()) &&
            (!Singleton<ViewModuleManager>.getSingleton().IsAllRefreshStop))
        {
            OnRefresh();
            return;
        }
    }
    /// <summary>
    /// 创建界面
    /// </summary>
    public GameObject Create()
    {
        m_panelRoot = OnCreate();
        return PanelRoot;
    }
    /// <summary>
    /// 打开界面
    /// </summary>
    public void Open()
    {
        // Each Open creates a fresh effect manager for the current panel root, which Close then
        // destroys and sets back to null.
        m_uiEffectManager = new UIEffectManager();
        m_uiEffectManager.Init(PanelRoot);
        OnOpen();
        if (m_needTrackPage)
        {
            Singleton<FiveGameApp>.getSingleton().MtaU3DReporter.TrackBeginPage(OnGetModuleName());
        }

    }
    /// <summary>
    /// 关闭界面
    /// </summary>
    public void Close()
    {

        OnClose();
        m_uiEffectManager.Destroy();
        m_uiEffectManager = null;
        if (m_needTrackPage)
        {
            Singleton<FiveGameApp>.getSingleton().MtaU3DReporter.TrackEndPage(OnGetModuleName());
        }
    }

    public void OpenThisViewModule()
    {
        Singleton<ViewModuleManager>.getSingleton().openView(OnGetModuleName());
    }

    public void CloseThisViewModule()
    {
        Singleton<ViewModuleManager>.getSingleton().closeView(OnGetModuleName(), false);
    }

    public virtual void OnClosed()
    {

    }

    public void SetNeedTrackPage()
    {
        m_needTrackPage = true;
    }
}
