/*
 * Keeps a name-keyed registry of UI view modules through the RegisterAble base, assigns each name
 * to a display layer, and shows or removes each module's panel under that layer's root object in
 * the scene. openView builds a panel with the module's Create on first use, parents it under the
 * layer root, activates it and calls Open; closeView calls Close, destroys the panel, calls
 * OnClosed and starts an unload of unused assets. The m_panelRoots map is the shared state behind
 * isOpened (panel exists) and isVisible (panel exists and is active). A separate name stack tracks
 * views opened through OpenAndPushViewModule, and a list of opened names lets a set of views be
 * closed now and reopened later. setUICanvas must run before registerViewModule<T> or any openView
 * call, because it supplies the canvas that components are added to and the roots that panels are
 * parented under.
 */
using System;
using System.Collections.Generic;
using SimpleFrameWork;
using UnityEngine;
using UnityEngine.UI;


//ViewModule管理器
public class ViewModuleManager: RegisterAble<string, ViewModule>
{
    /// <summary>
    /// Canvas that registerViewModule&lt;T&gt; adds ViewModule components to; assigned by
    /// setUICanvas.
    /// </summary>
    public GameObject m_UICanvas;

    /// <summary>
    /// Instance and getSingleton both go through Singleton&lt;ViewModuleManager&gt;.getSingleton(),
    /// so callers may use either form.
    /// </summary>
    public static ViewModuleManager Instance
    {
        get { return Singleton<ViewModuleManager>.getSingleton(); }
    }

    public static ViewModuleManager getSingleton()
    {
        return Singleton<ViewModuleManager>.getSingleton();
    }


    //记录所有Panel的GameObject
    private Dictionary<string, GameObject> m_panelRoots = new Dictionary<string, GameObject>();

    //每个UILayer所有的ViewModule列表
    private Dictionary<ViewLayer, List<string>> m_viewLayers = new Dictionary<ViewLayer, List<string>>();

    //不同的ViewLayer的Root节点
    private Dictionary<ViewLayer, GameObject> m_layerRoots = new Dictionary<ViewLayer, GameObject>();
    /// <summary>
    /// Returns the live dictionary rather than a copy, so callers can change layer roots directly.
    /// </summary>
    public Dictionary<ViewLayer, GameObject> LayerRoots
    {
        get
        {
            return m_layerRoots;
        }
    }
	
	// 是否正在恢复界面
	public bool IsRecoveringViewModules = false;

    //自动缓存状态
    protected List<string> m_cachedViewsOpened = null;

    // 是否停止所有显示、后台刷新
    private bool m_isAllRefreshStop = false;
    /// <summary>
    /// While true, openView returns at once and no view can open; closeView is not gated.
    /// stopAllRefresh sets it and resumeAllRefresh clears it.
    /// </summary>
    public bool IsAllRefreshStop
    {
        get
        {
            return m_isAllRefreshStop;
        }
    }
	
	///互斥组
	///一个组中只能存在一个View，再开启一个其他View，会关闭该组中其他的View
	///例如官衙与市集
	///每一个Item为一个组
	private List<List<string>> m_allMutextGroups = new List<List<string>>();
	

    /// <summary>
    /// 质量评价关卡所添加方法
    /// </summary>
    /// <param name="layer"></param>
    /// <returns></returns>
    public List<string> getAllViewsOnLayer(ViewLayer layer)
    {
        // A known layer returns the manager's own list, so editing it changes layer membership; an
        // unknown layer gets a new empty list that is not stored.
        if (m_viewLayers.ContainsKey(layer))
        {
            return m_viewLayers[layer];
        }
        else
        {
            return new List<string>();
        }

    }


    // ViewModule界面打开关闭
    // UI按钮点击后，首先是设置访问状态，然后才是UI更新。这样对逻辑的破坏最小
    //管理打开关闭ViewModule栈stack

    private Stack<string> m_viewModuleOpendStack = new Stack<string>();
    /// <summary>
    /// Holds the saved open stack between CacheAndClearViewModuleOpendStack and
    /// ResumeViewModuleOpendStack.
    /// </summary>
    private Stack<string> m_viewModuleOpendStackCached = new Stack<string>();

    public void setUICanvas(GameObject UICanvas)
    {
        this.m_UICanvas = UICanvas;

        // Dictionary.Add throws on duplicate keys, so this may run only once. GameObject.Find
        // returns null for a missing or inactive object, and that null root then throws when a
        // view on that layer is first opened.
        this.m_layerRoots.Add(ViewLayer.VL_BOTTOM, GameObject.Find("BottomLayer"));
        this.m_layerRoots.Add(ViewLayer.VL_NORMAL1, GameObject.Find("NormalLayer1"));
		this.m_layerRoots.Add(ViewLayer.VL_NORMAL1_1, GameObject.Find("NormalLayer1_1"));
        this.m_layerRoots.Add(ViewLayer.VL_NORMAL2, GameObject.Find("NormalLayer2"));
		this.m_layerRoots.Add(ViewLayer.VL_NORMAL3, GameObject.Find("NormalLayer3"));

		this.m_layerRoots.Add(ViewLayer.VL_CHAT, GameObject.Find("ChatLayer"));
		this.m_layerRoots.Add(ViewLayer.VL_CHAT2, GameObject.Find("ChatLayer2"));

        this.m_layerRoots.Add(ViewLayer.VL_TOP, GameObject.Find("TopLayer"));
        this.m_layerRoots.Add(ViewLayer.VL_TIPS, GameObject.Find("TipsLayer"));
        this.m_layerRoots.Add(ViewLayer.VL_PROMPT, GameObject.Find("PromptLayer"));
        this.m_layerRoots.Add(ViewLayer.VL_GUIDE, GameObject.Find("GuideLayer"));
        this.m_layerRoots.Add(ViewLayer.VL_STORY, GameObject.Find("StoryLayer"));
        this.m_layerRoots.Add(ViewLayer.VL_LOADING, GameObject.Find("LoadingLayer"));

    }

    public void registerViewModule(ViewModule view, ViewLayer viewLayer)
    {
        // The module name becomes the key for every later lookup: registry, layer lists, panel
        // map, stacks and mutex groups.
        this.register(view.OnGetModuleName(), view);
        view.OnSubscribeEvents(Singleton<EventSystem>.getSingleton());

        if (!this.m_viewLayers.ContainsKey(viewLayer))
        {
            this.m_viewLayers.Add(viewLayer, new List<string>());
        }

        this.m_viewLayers[viewLayer].Add(view.OnGetModuleName());
    }
	
    ///修改指定窗口的层级，通常用在需要置顶的时候
    /// <param name="view">要修改的窗口</param>
    /// <param name="targetViewLayer">修改到的层级</param>
	public void ChangeViewLayer(ViewModule view, ViewLayer targetViewLayer)
	{
		// Only the layer lists change. A panel that already exists stays under its old layer root
		// until it is closed and reopened, because openView parents a panel only when it creates
		// it. The view's current layer list must exist, or the indexer throws
		// KeyNotFoundException.
		ViewLayer originalViewLayer = getViewLayer(view);
		this.m_viewLayers[originalViewLayer].Remove(view.OnGetModuleName());
		
		if (!this.m_viewLayers.ContainsKey(targetViewLayer))
		{
			this.m_viewLayers.Add(targetViewLayer, new List<string>());
		}
		
		this.m_viewLayers[targetViewLayer].Add(view.OnGetModuleName());
	}

    // 反注册和清除所有缓存的ViewModule
    public override void unregisterAll()
    {
        // For each key, the component is destroyed and the view is closed with all=true, so no
        // stack warning is logged; then the registry and layer lists are emptied. Unity's Destroy
        // takes effect at the end of the frame, so closeView can still call Close and OnClosed on
        // the component.
        Dictionary<string, ViewModule>.KeyCollection keys = this.getAllKeys();
        foreach (string key in keys)
        {
            ViewModule viewModule = this.getViewModule<ViewModule>(key);
			MonoBehaviour beh=viewModule as MonoBehaviour;
			if(beh!=null)
			{
				UnityEngine.Object.Destroy(viewModule);
			}
			

            this.closeView(key, false);
            Singleton<EventSystem>.getSingleton().unregisterByEventObserver(viewModule);
        }

        base.unregisterAll();
        this.m_viewLayers.Clear();
    }

    //注册一个ViewModule,将它记录在指定的UILayer中
    public void registerViewModule<T>(ViewLayer viewLayer) where T : ViewModule
    {
        // Each call adds a new component to m_UICanvas, so m_UICanvas must already be set.
        T viewModule = this.m_UICanvas.AddComponent<T>();
        viewModule.enabled = true;
        ViewModule tmp = viewModule as ViewModule;
        this.registerViewModule(tmp, viewLayer);
    }

	//注册一个互斥组
	public void registerMutexGroup(List<string> mutexGroup)
	{
		// The list is stored by reference. A view can belong to several groups, and every group
		// that contains it is checked.
		m_allMutextGroups.Add(mutexGroup);
	}
	
    //根据传入的界面名字找到界面所在的互斥组，
    //如果界面是已经打开的并且在互斥组中，并且互斥组中还有其他已经打开的界面，则关闭其他界面，
    //如果界面不在互斥组中或者互斥组中没有已经打开的界面，则什么也不做
	public void closeMutextViewsByViewName(string viewName)
	{
		// For every group that contains viewName, each other member goes through closeView with
		// all=false. Members that are not open are skipped by closeView, and members on the open
		// stack log an error but still close. Example: with group {A, B, C}, opening B closes A
		// and C. It does not check whether viewName itself is open.
		foreach(List<string> group in m_allMutextGroups)
		{
			if(group.Contains(viewName))
			{
				foreach(string tmpViewName in group)
				{
					if(tmpViewName != viewName)
					{
						closeView(tmpViewName);
					}
				}
			}
		}
	}

    //反注册一个view
    public void unregisterViewModule(ViewModule view)
    {
        // Closing comes before unregister because closeView looks the module up by key and does
        // nothing once the key is gone.
        string viewName = view.OnGetModuleName();
        this.closeView(viewName, true);
        Singleton<EventSystem>.getSingleton().unregisterByEventObserver(view);
        foreach (List<string> layerViews in this.m_viewLayers.Values)
        {
            layerViews.Remove(viewName);
        }
        this.unregister(viewName);
    }


    //缓存ViewModule的状态
    public void cacheState(List<string> exceptViewModuleNames = null)
    {
        // Replaces any earlier cache. isOpened also counts panels hidden by setVisible, so hidden
        // views are cached and come back active on recovery.
        this.m_cachedViewsOpened = new List<string>();
        foreach (KeyValuePair<ViewLayer, List<string>> pair in this.m_viewLayers)
        {
            foreach (string viewName in pair.Value)
            {
                if (this.isOpened(viewName))
                {
                    if (exceptViewModuleNames != null && exceptViewModuleNames.Find(p => p.Equals(viewName)) != null)
                    {
                        continue;
                    }

                    this.m_cachedViewsOpened.Add(viewName);
                }
            }
        }
    }

    public void addCachedView(string viewName)
    {
        // Names are added only while a cache exists and only for registered views. There is no
        // duplicate check, so the second openView of a repeated name returns early as already
        // visible.
        if (m_cachedViewsOpened == null)
        {
            return;
        }

        ViewModule viewModule = this.getByKey(viewName);
        if (viewModule == null)
        {
            return;
        }
        this.m_cachedViewsOpened.Add(viewName);
    }

    public bool getCachedViewIsNull()
    {
        // True both when no cache exists and when the cache is empty.
        if(this.m_cachedViewsOpened == null ||this.m_cachedViewsOpened.Count == 0)
        {
            return true;
        }
        return false;
    }

    public bool checkCachedView(string viewName)
    {
        if (this.m_cachedViewsOpened != null)
        {
            foreach (string tmp_viewName in this.m_cachedViewsOpened)
            {
                if(viewName == tmp_viewName)
                {
                    return true;
                }
            }
        }
        return false;
    }

    //恢复被缓存的状态。
    public void recoverWithCachedState(List<string> exceptViewModuleNames = null)
    {
        // Does nothing when nothing is cached. Otherwise it closes all views except the listed
        // ones, reopens cached names in list order, and discards the cache.
        // IsRecoveringViewModules stays true while those calls run. If stopAllRefresh is active,
        // the reopen calls return early but the cache is still discarded.
        if (this.m_cachedViewsOpened == null)
        {
            return;
        }
		
		IsRecoveringViewModules = true;
        this.closeAllView(exceptViewModuleNames);
        foreach (string viewName in this.m_cachedViewsOpened)
        {
            this.openView(viewName);
        }
        this.m_cachedViewsOpened = null;
		
		IsRecoveringViewModules = false;
    }

    //清除所有缓存状态
    public void clearCachedViews()
    {
        // Setting the cache to null also makes addCachedView ignore names until cacheState runs
        // again.
        if (this.m_cachedViewsOpened != null)
        {
            this.m_cachedViewsOpened.Clear();
            this.m_cachedViewsOpened = null;
        }
    }

    //打开并且压入ViewModule栈
    public void OpenAndPushViewModule(string viewName)
    {
        // Only the top entry is checked for a repeat. Example: from [A], pushing A is ignored,
        // pushing B gives [A, B], and pushing A again gives [A, B, A]. The name is pushed even if
        // openView then returns early.
        string topViewModule = null;
        if (this.m_viewModuleOpendStack.Count > 0)
        {
            topViewModule = this.m_viewModuleOpendStack.Peek();
        }

        if (topViewModule != null && topViewModule == viewName)
        {
            Debug.Log("OpenAndPushViewModule has opened" + viewName);
            return;
        }

        //push
        this.m_viewModuleOpendStack.Push(viewName);
        this.openView(viewName);
        Debug.Log("OpenAndPushViewModule " + viewName);

        // 派发事件
        GameUtil.DispatchEvent((int)PlayerEvents.RefreshTabBarStates, null);
    }

    //关闭并且弹出ViewModule栈
    public string CloseAndPopViewModuleOnlyOne()
    {
        // Pops one name and closes it only if it is opened. It returns the popped name either way,
        // and null on an empty stack. The pop comes before closeView, so closeView's stack warning
        // fires only if the same name also sits lower in the stack.
        if (this.m_viewModuleOpendStack.Count == 0)
        {
            Debug.LogError("CloseAndPopViewModule has empty");
            return null;
        }


        string topViewModule = this.m_viewModuleOpendStack.Peek();

        //contine pop
        topViewModule = this.m_viewModuleOpendStack.Pop();
        if (!this.isOpened(topViewModule))
        {
            Debug.LogError("CloseAndPopViewModule failed. topViewModule = " + topViewModule);
        }
        else
        {
            this.closeView(topViewModule);
            Debug.Log("CloseAndPopViewModule " + topViewModule);
        }


        // 派发事件
        GameUtil.DispatchEvent((int)PlayerEvents.RefreshTabBarStates, null);

        return topViewModule;//弹出需要关闭的ViewModule的名字。
    }
    
    /// <summary>
    /// Pops up to two entries. Example: for [A, B, C] with C on top, it closes C and B, leaves [A]
    /// and returns "C". With a single entry it closes that view and returns null without
    /// dispatching RefreshTabBarStates. If the top entry was not opened, only it is popped.
    /// </summary>
    public string CloseAndPopViewModule()
    {
        if (this.m_viewModuleOpendStack.Count == 0)
        {
            Debug.LogError("CloseAndPopViewModule has empty");
            return null;
        }


        string topViewModule = this.m_viewModuleOpendStack.Peek();

        //contine pop
        topViewModule = this.m_viewModuleOpendStack.Pop();
        if (!this.isOpened(topViewModule))
        {
            Debug.LogError("CloseAndPopViewModule failed. topViewModule = " + topViewModule);
        }
        else
        {
            this.closeView(topViewModule);
            if (this.m_viewModuleOpendStack.Count == 0)
            {
                return null;
            }
            string secondViewModule = this.m_viewModuleOpendStack.Peek();
            secondViewModule = this.m_viewModuleOpendStack.Pop();
            if (!this.isOpened(secondViewModule))
            {
                Debug.LogError("CloseAndPopViewModule failed. topViewModule = " + secondViewModule);
            }
            else
            {
                this.closeView(secondViewModule);
            }

            Debug.Log("CloseAndPopViewModule " + topViewModule);
        }



        // 派发事件
        GameUtil.DispatchEvent((int)PlayerEvents.RefreshTabBarStates, null);
        return topViewModule;//弹出需要关闭的ViewModule的名字。
    }

    //返回View栈中最顶上ViewModule的名字，如果栈中没有任何ViewModule，则返回null
    public string GetTopViewModuleNameOfViewModuleOpendStack()
    {
        // Reads the top entry without popping it.
        string topViewModule = null;
        if (this.m_viewModuleOpendStack.Count > 0)
        {
            topViewModule = this.m_viewModuleOpendStack.Peek();
        }
        return topViewModule;
    }

    //查看ViewModule栈是不是空
    public bool IsViewModuleOpendStackEmpty()
    {
        return this.m_viewModuleOpendStack.Count == 0;
    }

	//一般用在框架要改变的时候
    public void ClearViewModuleOpendStack()
    {
        // Only forgets names; their panels stay open, and closing them later by closeView no
        // longer logs the stack error.
        this.m_viewModuleOpendStack.Clear();

        // 发命令
        GameUtil.DispatchEvent((int)PlayerEvents.RefreshTabBarStates, null);
    }

    public void CacheAndClearViewModuleOpendStack()
    {
        // Enumerating a Stack yields top to bottom, so pushing in that order reverses it. Example:
        // [A, B, C] with C on top yields C, B, A, and the cached stack ends with A on top.
        this.m_viewModuleOpendStackCached.Clear();

        foreach (string viewName in this.m_viewModuleOpendStack)
        {
            this.m_viewModuleOpendStackCached.Push(viewName);
        }

        this.m_viewModuleOpendStack.Clear();
    }

    /// <summary>
    /// Enumerating the cached stack from A pushes A, B, C, which restores C on top. The current
    /// stack is not cleared first, so anything pushed in the meantime ends up beneath the restored
    /// entries.
    /// </summary>
    public void ResumeViewModuleOpendStack()
    {
        foreach (string viewName in this.m_viewModuleOpendStackCached)
        {
            this.m_viewModuleOpendStack.Push(viewName);
        }

        this.m_viewModuleOpendStackCached.Clear();
    }

    /// <summary>
    /// Drops the saved stack without restoring it.
    /// </summary>
    public void ClearViewModuleOpendStackCached()
    {
        this.m_viewModuleOpendStackCached.Clear();
    }


    //切换ViewModule，如果打开则关闭，如果关闭则打开。
    public void toggleView(string viewName)
    {
        ViewModule viewModule = this.getByKey(viewName);

        if (viewModule == null)
        {
            return;
        }

        // A panel hidden by setVisible counts as closed here, so it is reused and Open runs again.
        // Closing destroys the panel and logs an error if the name is on the open stack.
        if (!this.m_panelRoots.ContainsKey(viewName) || !this.m_panelRoots[viewName].activeSelf)
        {
            this.openView(viewName);
        }
        else
        {
            this.closeView(viewName);
        }
    }

    /// <summary>
    /// 是否是当前层级最上面的界面。
    /// 如果同一层是打开两个界面的话，当后面的界面被打开后，前面的界面返回false.
    /// </summary>
    /// <param name="viewName">界面名字.</param>
    public bool isTopView(string viewName)
    {
        // Returns false if any opened panel, active or not, belongs to a higher ViewLayer by
        // numeric enum comparison. Within its own layer the view must be the last child of its
        // parent, and the parent may hold other objects besides panels. Example: opening A and
        // then B on the same layer makes B the last sibling, so A returns false.
        ViewModule viewModule = this.getByKey(viewName);
        if (viewModule == null)
        {
            return false;
        }

        ViewLayer viewLayer = this.getViewLayer(viewModule);

        if(!this.m_panelRoots.ContainsKey(viewName))
        {
            return false;
        }
        foreach (string key in this.m_panelRoots.Keys)
        {
            ViewModule tmViewModule = this.getByKey(key);
            ViewLayer tmpViewLayer = this.getViewLayer(tmViewModule);
            if (tmpViewLayer > viewLayer)
            {
                return false;
            }
        }

        GameObject viewObj = this.m_panelRoots[viewName];
        if(viewObj.transform.parent.childCount>1&&viewObj.transform.parent.GetChild(viewObj.transform.parent.childCount-1)!=viewObj.transform)
        {
            return false;
        }
        return true;
    }


    //打开一个ViewModule,将ViewModule显示出来，触发ViewModule的OnOpen事件
    //(如果该ViewMoudle已经显示则什么都不做)
    public void openView(string viewName)
    {
        // 是否停止刷新
        if (this.IsAllRefreshStop)
        {
            // Stopped refresh blocks every open, including reopening during
            // recoverWithCachedState.
            return;
        }

        // Checks run in order: registration, already visible (which also skips mutex closing),
        // then mutex closing, panel creation and parenting on first open, activation, enabling the
        // component, Open, and the AddRootCanvasRecvEvent dispatch.
        ViewModule viewModule = this.getByKey(viewName);

        if (viewModule == null)
        {
            LogUtil.Error("ViewModule didn't registered. " + viewName);
            return;
        }

        if (this.isVisible(viewName))
        {
            LogUtil.debug("Didn't reopen same ViewModule again. viewName = " + viewName);
            return;
        }

        //如果该界面所在的互斥组中，有界面已经打开，则关闭已经打开的界面
		this.closeMutextViewsByViewName(viewName);
		
        if (!this.m_panelRoots.ContainsKey(viewName))
        {
            this.m_panelRoots[viewName] = viewModule.Create();

            // Create must return an object with a RectTransform; otherwise the cast gives null and
            // SetParent throws. Passing false keeps the panel's local layout relative to the layer
            // root.
            RectTransform transform = this.m_panelRoots[viewName].transform as RectTransform;
            transform.SetParent(this.getLayerRoot(this.getViewLayer(viewModule)).transform, false);
        }

        this.m_panelRoots[viewName].SetActive(true);
        MonoBehaviour mono = viewModule as MonoBehaviour;
        if (mono != null)
        {
            mono.enabled = true;
        }

        viewModule.Open();
        GameUtil.DispatchEvent((int)PlayerEvents.AddRootCanvasRecvEvent, viewModule);
    }

    /// <summary>
    /// Returns the first list containing the name. Views on no list fall back to VL_NORMAL1 and
    /// open under that root.
    /// </summary>
    public ViewLayer getViewLayer(ViewModule view)
    {
        foreach (KeyValuePair<ViewLayer, List<string>> pair in this.m_viewLayers)
        {
            if (pair.Value.Contains(view.OnGetModuleName()))
            {
                return pair.Key;
            }
        }

        return ViewLayer.VL_NORMAL1;
    }


    public GameObject getLayerRoot(ViewLayer layer)
    {
        // Throws KeyNotFoundException for a layer setUICanvas did not add.
        return this.m_layerRoots[layer];
    }


    //设置一个view是否显示
    public void setVisible(string viewName, bool bShow)
    {
        // Only toggles an existing panel's active flag, without Open or Close. The panel stays in
        // m_panelRoots, so isOpened stays true while isVisible turns false. An unopened view is
        // left as is.
        ViewModule view = this.getByKey(viewName);
        if (view == null)
        {
            Debug.LogError("ViewModule must be open before. viewName = " + viewName);
            return;
        }
        if (this.m_panelRoots.ContainsKey(viewName))
        {
            this.m_panelRoots[viewName].SetActive(bShow);
        }
    }

    public void SetNeedTrackPage(string viewName)
    {
        ViewModule viewModule = this.getByKey(viewName);
        if (viewModule == null)
        {
            LogUtil.Error("ViewModule didn't registered. " + viewName);
            return;
        }
        // Forwards to the module; an unregistered name only logs an error.
        viewModule.SetNeedTrackPage();
    }


    //关闭一个ViewModule,将ViewModule隐藏，触发ViewModule的OnClose事件,销毁该ViewModule的GameObject,以便回收。
    public void closeView(string viewName, bool all = false)
    {
        ViewModule viewModule = this.getByKey(viewName);

        if (viewModule == null)
        {
            return;
        }


        // all=true skips this check. The check only logs, and the close still proceeds.
        if (!all && this.m_viewModuleOpendStack.Contains(viewName))
        {
            Debug.LogError("Must close this view by CloseAndPopViewModule(). viewName = " + viewName);
        }


        if (this.m_panelRoots.ContainsKey(viewName))
        {
            // Close runs while the panel is still active, then the panel is hidden, destroyed and
            // dropped from the map before OnClosed and AfterCloseSomething. The asset unload and
            // GC.Collect run on every close, so closeAllView with N open panels runs them N times.
            viewModule.Close();
            this.m_panelRoots[viewName].SetActive(false);
            GameObject.Destroy(this.m_panelRoots[viewName]);
            this.m_panelRoots.Remove(viewName);
            viewModule.OnClosed();
            GameUtil.DispatchEvent(GameEvent.AfterCloseSomething, viewModule);

            //加入每个界面关闭的时候都进行一次资源卸载，
            //避免界面中存在资源，一直没有释放，切换场景时候资源还被占有而导致无法释放部分新场景所需资源:
            //例如：黑包子小队界面，但是关闭时候又有npc说话，会保留狐狸精资源
            UnityEngine.Resources.UnloadUnusedAssets();
            System.GC.Collect();
        }
    }

    public T getViewModule<T>(string viewName) where T : class
    {
        // Unlike getByKey, this throws when the name is missing or the module is not of type T.
        T view = this.getByKey(viewName) as T;

        if (view == null)
        {
            throw new Exception("ViewModule can't find. T = " + typeof(T) + " viewName = " + viewName);
        }

        return view;
    }

    public bool isOpened(string viewName)
    {
        ViewModule viewModule = this.getByKey(viewName);

        if (viewModule == null)
        {
            return false;
        }

        // Any existing panel counts as opened, active or not.
        if (this.m_panelRoots.ContainsKey(viewName))
        {
            return true;
        }

        return false;
    }

    public bool isVisible(string viewName)
    {
        ViewModule viewModule = this.getByKey(viewName);

        if (viewModule == null)
        {
            return false;
        }

        // activeSelf ignores parents, so a panel under a layer hidden by setVisible(bool, ...)
        // still reports visible.
        return this.m_panelRoots.ContainsKey(viewName) && this.m_panelRoots[viewName].activeSelf;
    }

    public void closeAllView(List<string> exceptViewModuleNames = null)
    {
        Dictionary<string, ViewModule>.KeyCollection keys = this.getAllKeys();
        foreach (string key in keys)
        {
            // Exceptions are matched with Equals. Closing uses all=true, which skips the stack
            // check but leaves the closed views' names on the open stack.
            if (exceptViewModuleNames != null && exceptViewModuleNames.Find(p => p.Equals(key)) != null)
            {
                continue;
            }
            this.closeView(key, true);
        }
    }


    public void setVisible(bool visible, ViewLayer[] exceptLayers = null)
    {
        // Sets the active flag of every layer root not listed in exceptLayers; the panels' own
        // flags are unchanged.
        foreach (KeyValuePair<ViewLayer, GameObject> pair in this.m_layerRoots)
        {
            bool isLayerHide = true;
            if (exceptLayers != null)
            {
                foreach (ViewLayer layer in exceptLayers)
                {
                    if (layer == pair.Key)
                    {
                        isLayerHide = false;
                        break;
                    }
                }
            }

            if (isLayerHide)
            {
                pair.Value.SetActive(visible);
            }
        }
    }

    public void stopAllRefresh()
    {
        // Gates openView only; views that are already open stay as they are.
        m_isAllRefreshStop = true;
    }

    public void resumeAllRefresh()
    {
        m_isAllRefreshStop = false;
    }
}
