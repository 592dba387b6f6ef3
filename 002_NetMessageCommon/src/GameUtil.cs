/*
 * Static helpers for the Unity client, grouped around several kinds of state: scene components
 * cached in static fields, the main socket client, data modules, view modules and the Unity
 * transform hierarchy. Network calls resolve the socket client on every call through
 * GetSocketClient and hand messages to it. Module and UI helpers fetch modules from singleton
 * managers, call them, and often fire a TriggerHandlerManager trigger afterwards. The hierarchy
 * helpers walk transforms depth-first to find, collect, gray or destroy objects.
 * InitProjectorShadow must run before GetProjectorShadow returns anything, and GetGameTableInScene
 * creates the table component on first use.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UIExtend;

using ClientServerCommon;
using LocalModels.Bean;
using LocalModels;

/// <summary>
/// 执行托管，懒惰加载
/// </summary>
public class GameUtil
{
    /// <summary>
    /// Lazily filled caches shared by every caller of this class; ClearGameTableInScene resets the
    /// table cache to null so the next GetGameTableInScene adds a fresh component.
    /// </summary>
    protected static GameTableInScene m_gameTableInScene = null;
    protected static Layout3DCamera m_layout3DCamera = null;
    protected static ProjectorShadow m_projectorShadow = null;
    /// <summary>
    /// World position that TurnOnOffGameTableInScene restores when the table is switched on; it is
    /// initialized to the origin.
    /// </summary>
    protected static Vector3 m_vectorObjGameTableInScene = new Vector3(0.0f, 0.0f, 0.0f);

    /// <summary>
    /// Uses Unity's overloaded bool test, so a component that was destroyed also counts as missing
    /// and is re-added to FiveGameApp's table object.
    /// </summary>
    public static GameTableInScene GetGameTableInScene()
    {
        if (!m_gameTableInScene)
        {
            GameObject objGamTableInScene = FiveGameApp.getSingleton().ObjGameTableInScene;
            m_gameTableInScene = objGamTableInScene.AddComponent<GameTableInScene>();
        }
        return m_gameTableInScene;
    }

    /// <summary>
    /// Hides the table before destroying its component, then clears the cache so later calls
    /// rebuild it, and finally drops the target frame rate to half. Does nothing if no component is
    /// cached.
    /// </summary>
    public static void ClearGameTableInScene()
    {
        if (!m_gameTableInScene) return;

        TurnOnOffGameTableInScene(false);

        UnityEngine.Object.Destroy(m_gameTableInScene);
        m_gameTableInScene = null;

        RenderRateHalf();
    }

    /// <summary>
    /// Caches the Layout3DCamera from Camera.main; if the main camera has none, null is returned
    /// and the lookup is retried on the next call.
    /// </summary>
    public static Layout3DCamera GetLayout3DCamera()
    {
        if (!m_layout3DCamera)
        {
            m_layout3DCamera = Camera.main.GetComponent<Layout3DCamera>();
        }
        return m_layout3DCamera;
    }


    /// <summary>
    /// 获取扩展路径，用于使用getcwd获取不到的路径，比如Mac下Unity跑的路径转换成设备路径
    /// </summary>
    public static string getExtendDataPath()
    {
        // Currently just Application.persistentDataPath with no further conversion.
        string extendDataPath = Application.persistentDataPath;
        return extendDataPath;
    }

    /// <summary>
    /// The NetMessage is built only so its MessageId can be logged; the socket client is given the
    /// raw msg object, not netMsg.
    /// </summary>
    public static void sendMessage(object msg)
    {
        SocketClient socketClient = GetSocketClient();
        NetMessageCommon.MessageType msgType = Singleton<CGMessageRegister>.getSingleton().getMessageType(msg);
        NetMessage netMsg = new NetMessage(msgType, msg, 0);

        socketClient.SendMessage(msg);

        // 仅用LogUtil输出，防止内部递归BUG
        LogUtil.Info("GameUtil send msg. " + netMsg.MessageId);
    }

    /// <summary>
    /// Unlike sendMessage, this routes the message through a named channel on the socket client.
    /// </summary>
    public static void PostMessage(NetMessageCommon.NetChannel target, object msg)
    {
        SocketClient socketClient = GetSocketClient();
        socketClient.PostMessage(target, msg);
    }

    public static Boolean hasConnectServer()
    {
        SocketClient socketClient = GetSocketClient();
        return socketClient.HasConnectServer();
    }

    /// <summary>
    /// The only socket wrapper here that tolerates a missing client; with no client it neither sets
    /// the flag nor logs.
    /// </summary>
    public static void setSocketClientBlockReciveDispatch(Boolean block)
    {
        SocketClient socketClient = GetSocketClient();
        if (null != socketClient)
        {
            socketClient.BlockReciveDispatch = block;
            LogUtil.Info("---------  BlockReciveDispatch = " + block);
        }
    }

    public static Boolean getSocketClientBlockReciveDispatch()
    {
        SocketClient socketClient = GetSocketClient();

        return socketClient.BlockReciveDispatch;
    }

    public static void setSocketClientIsSyncCachedMessage(Boolean isSync)
    {
        SocketClient socketClient = GetSocketClient();
        socketClient.IsSyncCachedMessage = isSync;
        LogUtil.Info("---------  IsSyncCachedMessage = " + isSync);
    }

    /// <summary>
    /// 各个数据模块
    /// </summary>
    /// <returns></returns>
    public static AccountDataModule getAccountDataModule()
    {
        // Each getter fetches the module from the DataModuleManager singleton by its
        // DataModuleName key on every call; nothing is cached here.
        DataModuleManager dataModuleMgr = Singleton<DataModuleManager>.getSingleton();
        
        return dataModuleMgr.getDataModule<AccountDataModule>(DataModuleName.AccountDataModule);
    }

    public static HallDataModule getHallDataModule()
    {
        DataModuleManager dataModuleMgr = Singleton<DataModuleManager>.getSingleton();
      
        return dataModuleMgr.getDataModule<HallDataModule>(DataModuleName.HallDataModule);
    }

    public static GameDataModule getGameDataModule()
    {
        DataModuleManager dataModuleMgr = Singleton<DataModuleManager>.getSingleton();
       
        return dataModuleMgr.getDataModule<GameDataModule>(DataModuleName.GameDataModule);
    }

    public static ChatDataModule getChatDataModule()
    {
        DataModuleManager dataModuleMgr = Singleton<DataModuleManager>.getSingleton();
       
        return dataModuleMgr.getDataModule<ChatDataModule>(DataModuleName.ChatDataModule);
    }

    public static ShopDataModule getShopDataModule()
    {
        DataModuleManager dataModuleMgr = Singleton<DataModuleManager>.getSingleton();
        return dataModuleMgr.getDataModule<ShopDataModule>(DataModuleName.ShopDataModule);
    }

    /// <summary>
    /// Delegates to GameDataModule, which owns the mapping between seat indices and table sides.
    /// </summary>
    public static int SeatIndex2SideIndex(int seatIndex)
    {
       
        DataModuleManager dataModuleMgr = Singleton<DataModuleManager>.getSingleton();
        GameDataModule gameDataModule = dataModuleMgr.getDataModule<GameDataModule>(DataModuleName.GameDataModule);

        return gameDataModule.SeatIndex2SideIndex(seatIndex);
    }

    public static int SideIndex2SeatIndex(int seatIndex)
    {
      
        DataModuleManager dataModuleMgr = Singleton<DataModuleManager>.getSingleton();
        GameDataModule gameDataModule = dataModuleMgr.getDataModule<GameDataModule>(DataModuleName.GameDataModule);

        return gameDataModule.SideIndex2SeatIndex(seatIndex);
    }

    /// <summary>
    /// Shows the prompt box first and fires the ShowPromptBox trigger afterwards, so trigger
    /// handlers run with the box already shown.
    /// </summary>
    public static void showPromptBox(NetMessageCommon.StringTF stringTF, Boolean report2server = false)
    {
        PromptBoxPanelViewModule promptBoxPanelViewModule = Singleton<ViewModuleManager>.getSingleton().getViewModule<PromptBoxPanelViewModule>(ViewModuleName.PromptBoxPanelViewModule);
        promptBoxPanelViewModule.showPromptBox(stringTF, report2server);
        Singleton<TriggerHandlerManager>.getSingleton().Trigger(NetMessageCommon.TriggerType.TriggerTypeShowPromptBox);
    }

    public static void showPromptBoxForSystemMessage(string message)
    {
        PromptBoxPanelViewModule promptBoxPanelViewModule = Singleton<ViewModuleManager>.getSingleton().getViewModule<PromptBoxPanelViewModule>(ViewModuleName.PromptBoxPanelViewModule);
        promptBoxPanelViewModule.showPromptBoxForSystemMessage(message);
    }

    /// <summary>
    /// Unlike showPromptBox, this goes through the event system, so whatever listens for
    /// PromptShowTip decides how to display it.
    /// </summary>
    public static void showPrompt( NetMessageCommon.StringTF stringTF)
    {
        GameUtil.DispatchEvent((int)certainUI.Event.PromptShowTip, stringTF);
    }

    public static void showPromptForSystemMessage(string message, Boolean BlockSocket = true)
    {
        PromptViewModule promptViewModule = Singleton<ViewModuleManager>.getSingleton().getViewModule<PromptViewModule>(ViewModuleName.PromptViewModule);
        promptViewModule.showPromptForSystemMessage(message, BlockSocket);
    }

    /// <summary>
    /// Forwards every argument unchanged to ConfirmBoxViewModule, then fires the ShowConfirmBox
    /// trigger.
    /// </summary>
    public static void showMessageBox(NetMessageCommon.StringTF stringTF, NetMessageCommon.AskMessegeType msgType, NetMessageCommon.MessageBlockType blockType = NetMessageCommon.MessageBlockType.Block, int price1 = 0, int price2 = 0,
        ConfirmBoxViewModule.DelegateButtonOk delegateOk = null, ConfirmBoxViewModule.DelegateButtonCancel delegateCancel = null, Boolean notForGame = false, System.Object data = null, Boolean IsMask = false)
    {
        ConfirmBoxViewModule confirmBoxViewModule = Singleton<ViewModuleManager>.getSingleton().getViewModule<ConfirmBoxViewModule>(ViewModuleName.ConfirmBoxViewModule);
        confirmBoxViewModule.showMessageBox( stringTF, msgType, blockType, price1, price2, delegateOk, delegateCancel, notForGame, data, IsMask);
        Singleton<TriggerHandlerManager>.getSingleton().Trigger(NetMessageCommon.TriggerType.TriggerTypeShowConfirmBox);
    }

    public static void showComfirmQuit()
    {
        ConfirmQuitViewModule confirmBoxViewModule = Singleton<ViewModuleManager>.getSingleton().getViewModule<ConfirmQuitViewModule>(ViewModuleName.ConfirmQuitViewModule);
        confirmBoxViewModule.showComfirmQuit();
    }

    public static void ShowActionSelectActionPanelViewModule(int cardTransferId, int actionTypes, Dictionary<NetMessageCommon.ActionType, string> failReasons)
    {
        SelectActionPanelViewModule selectActionPanelViewModule = Singleton<ViewModuleManager>.getSingleton().getViewModule<SelectActionPanelViewModule>(ViewModuleName.SelectActionPanelViewModule);
        selectActionPanelViewModule.ShowPanel(cardTransferId, actionTypes, failReasons);
        Singleton<TriggerHandlerManager>.getSingleton().Trigger(NetMessageCommon.TriggerType.TriggerTypeShowSelectActionPanel);
    }

    /// <summary>
    /// Closes both card and opponent-capture selection on the local player before posting the
    /// decision on the Game channel. The ShowFiveValueBatch event is dispatched with -1 as its
    /// data.
    /// </summary>
    public static void SelectOneCard2Server(int cardTransferId, NetMessageCommon.ActionType actionType)
    {
        GameUtil.DispatchEvent((int)certainUI.Event.ShowFiveValueBatch, -1);
        GameUtil.getGameDataModule().getSelf().AllowSelectCards = false;
        GameUtil.getGameDataModule().getSelf().AllowSelectOpponentCaptures = false;
        NetMessageCommon.CGDecideSelectCardsAndAction m = new NetMessageCommon.CGDecideSelectCardsAndAction();
        m.cardTransferId = cardTransferId;
        m.actionType = actionType;
        GameUtil.PostMessage(NetMessageCommon.NetChannel.Game, m);
    }

    /// <summary>
    /// Same pattern as SelectOneCard2Server: the local player's selection flags are cleared first,
    /// then the chosen capture card and its seat go to the server.
    /// </summary>
    public static void SelectOneOpponentCaptureCard2Server(int seatIndex, int selectCardTransferId)
    {
        GameUtil.getGameDataModule().getSelf().AllowSelectOpponentCaptures = false;
        GameUtil.getGameDataModule().getSelf().AllowSelectCards = false;
        NetMessageCommon.CGDecideSelectOpponentCapture m = new NetMessageCommon.CGDecideSelectOpponentCapture();
        m.cardTransferId = selectCardTransferId;
        m.seatIndex = seatIndex;
        GameUtil.PostMessage(NetMessageCommon.NetChannel.Game, m);
    }

    public static void DestoryAllChildren(GameObject rootObj, string exceptGameObjectName = null)
    {
        // Object.Destroy is deferred to the end of the frame, so childCount stays stable while
        // looping and indexing by position is valid. A child whose name equals
        // exceptGameObjectName is skipped.
        for (int childIndex = 0; childIndex < rootObj.transform.childCount; ++childIndex)
        {
            GameObject childObj = rootObj.transform.GetChild(childIndex).gameObject;

            if (null != exceptGameObjectName && exceptGameObjectName.Equals(childObj.name))
            {
                continue;
            }
            UnityEngine.Object.Destroy(childObj);
        }
    }

    /// <summary>
    /// Destroys each direct child whose whole subtree holds no component of type T; children whose
    /// subtree contains a T are kept.
    /// </summary>
    public static void DestroyAllChildrenExcept<T>(GameObject rootObj)
    {
        for (int childIndex = 0; childIndex < rootObj.transform.childCount; ++childIndex)
        {
            GameObject childObj = rootObj.transform.GetChild(childIndex).gameObject;

            if (DestroyAllChildrenExceptRecursive<T>(childObj))
            {
                UnityEngine.Object.Destroy(childObj);
            }
        }
    }

    /// <summary>
    /// Returns true when neither rootObj nor anything below it has a T component. Children found
    /// free of T are destroyed along the way. As soon as one child's subtree holds a T it returns
    /// false without visiting the remaining children.
    /// </summary>
    private static Boolean DestroyAllChildrenExceptRecursive<T>(GameObject rootObj)
    {
        for (int childIndex = 0; childIndex < rootObj.transform.childCount; ++childIndex)
        {
            GameObject childObj = rootObj.transform.GetChild(childIndex).gameObject;

            if (DestroyAllChildrenExceptRecursive<T>(childObj))
            {
                UnityEngine.Object.Destroy(childObj);
            }
            else
            {
                return false;
            }
        }

        // Checked after the children, so an object is kept if it carries T itself, even when all
        // its children were destroyed.
        if (null != rootObj.GetComponent<T>())
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Advances the player's countdown by at most one second and schedules the next check that far
    /// ahead. Example: RemainTime 3.4 gives a step of 1, while RemainTime 0.6 gives a step of 0.6.
    /// The timer is updated immediately and a ClientInnerCheckCountdownTimer task carrying the
    /// player is queued at Now() + step.
    /// </summary>
    public static void addTimeTaskForCheckCountdownTimer(GameLogic.Player player)
    {
        GameLogic.CountdownTimer countdownTimer = player.CountdownTimer;
        double delaTime = (countdownTimer.RemainTime > 1) ? 1 : countdownTimer.RemainTime;
        countdownTimer.Update(delaTime);
        TimeTaskManager.Instance.addTimeTask(TimeUtil.Now() + delaTime,
            (int)NetMessageCommon.NetModuleMessageId.ClientInnerCheckCountdownTimer, player);
    }

    public static void OpenTips(string stringId)
    {
        DispatchEvent((int)certainUI.Event.BarShowTip, stringId);
    }

    /// <summary>
    /// Assigning null makes a UI Graphic fall back to its default material, which undoes the gray.
    /// </summary>
    public static void setUIGray(Graphic obj, Boolean bGray = true)
    {
        if (bGray)
        {
            obj.material = m_grayMat;
        }
        else
        {
            obj.material = null;
        }
    }


    /// <summary>
    /// Grays the button's Image when disabling it and restores its default material when enabling
    /// it.
    /// </summary>
    public static void setButtonEnable(Button objButton, Boolean enable)
    {
        objButton.enabled = enable;
        setUIGray(objButton.GetComponent<Image>(), !enable);
    }



    /// <summary>
    /// Recurses over the whole subtree. Text components are Graphics too, but they are skipped so
    /// labels keep their own material.
    /// </summary>
    public static void setUIPanelGray(GameObject gameObject, Boolean bGray = true)
    {
        Text textObj = gameObject.GetComponent<Text>();
        Graphic graphicObj = gameObject.GetComponent<Graphic>();
        if (graphicObj && null == textObj)
        {
            setUIGray(graphicObj, bGray);
        }
        for (int childIndex = 0; childIndex < gameObject.transform.childCount; ++childIndex)
        {
            setUIPanelGray(gameObject.transform.GetChild(childIndex).gameObject, bGray);
        }
    }

    //Map遍历所有的节点，根据节点name作为key
    private static void FindGameObjectByNameRecursive(Dictionary<string, GameObject> objectMap, GameObject gameObject)
    {
        // When names repeat, the object visited later in depth-first, parent-before-children order
        // replaces the earlier one.
        if (objectMap.ContainsKey(gameObject.name))
        {
            objectMap[gameObject.name] = gameObject;
        }
        else
        {
            objectMap.Add(gameObject.name, gameObject);
        }

        for (int childIndex = 0; childIndex < gameObject.transform.childCount; ++childIndex)
        {
            FindGameObjectByNameRecursive(objectMap, gameObject.transform.GetChild(childIndex).gameObject);
        }
    }

    /// <summary>
    /// Walks up the parents until one is named wantGameObjectName. gameObjectsOnPath gets the
    /// ancestors strictly between the child and the found object, filled as the recursion unwinds.
    /// Example: for C under P1 under P2 under target T, the list is [P2, P1], so its first element
    /// is the direct child of T. If no ancestor matches, both the result and the list are null.
    /// </summary>
    public static GameObject FindGameObjectByNameInParentPath(GameObject childGameObject, String wantGameObjectName, out List<GameObject> gameObjectsOnPath)
    {
        if (null != childGameObject.transform.parent)
        {
            if (childGameObject.transform.parent.name.Equals(wantGameObjectName))
            {
                gameObjectsOnPath = new List<GameObject>();
                return childGameObject.transform.parent.gameObject;
            }
            GameObject findGameObject = FindGameObjectByNameInParentPath(childGameObject.transform.parent.gameObject, wantGameObjectName, out gameObjectsOnPath);
            if (null != findGameObject)
            {
                gameObjectsOnPath.Add(childGameObject.transform.parent.gameObject);
            }
            return findGameObject;
        }
        else
        {
            gameObjectsOnPath = null;
            return null;
        }
    }

    /// <summary>
    /// Builds a slash-separated path from the root down. Example: an object B under root A gives
    /// "/A/B".
    /// </summary>
    public static string GetGameObjectFullPath(GameObject gameObject)
    {
        if (null == gameObject.transform.parent)
        {
            return "/" + gameObject.name;
        }
        string retString = GetGameObjectFullPath(gameObject.transform.parent.gameObject);
        retString = retString + "/" + gameObject.name;

        return retString;
    }

    /// <summary>
    /// Tries each layer root by name only. On a match, rootPanel is the object directly under that
    /// root, or the child itself when the child sits directly under it. On no match it returns
    /// false with VL_BOTTOM and a null panel.
    /// </summary>
    public static Boolean GetViewLayer(GameObject childGameObject, out ViewLayer findViewLayer, out GameObject rootPanel)
    {
        Dictionary<ViewLayer, GameObject> theLayerRoots = Singleton<ViewModuleManager>.getSingleton().LayerRoots;
        foreach (KeyValuePair<ViewLayer, GameObject> pair in theLayerRoots)
        {
            List<GameObject> gameObjectsOnPath;
            GameObject findObj = FindGameObjectByNameInParentPath(childGameObject, pair.Value.name, out gameObjectsOnPath);
            if (null != findObj)
            {
                findViewLayer = pair.Key;
                rootPanel = (gameObjectsOnPath.Count > 0) ? gameObjectsOnPath[0] : childGameObject;
                return true;
            }
        }

        findViewLayer = ViewLayer.VL_BOTTOM;
        rootPanel = null;
        return false;
    }

    /// <summary>
    /// Rebuilds the parent's child order by detaching every child and reattaching in a new order,
    /// with insertGameObject placed right after siblingGameObject. Local positions are recorded
    /// first and written back after reparenting.
    /// </summary>
    public static void InsertGameObjectAfterSibling(GameObject siblingGameObject, GameObject insertGameObject)
    {
        List<GameObject> gameObjectList = new List<GameObject>();
        List<Vector3> localPositionList = new List<Vector3>();

        GameObject theParentGameObject = siblingGameObject.transform.parent.gameObject;
        int childrenCount = siblingGameObject.transform.parent.childCount;
        for (int i = 0; i < childrenCount; ++i)
        {
            // Always child 0, because SetParent(null) below removes it immediately and shifts the
            // next child into index 0.
            GameObject childGameObject = theParentGameObject.transform.GetChild(0).gameObject;
            gameObjectList.Add(childGameObject);
            localPositionList.Add(childGameObject.transform.localPosition);
            childGameObject.transform.SetParent(null);

            if (childGameObject == siblingGameObject)
            {
                gameObjectList.Add(insertGameObject);
                localPositionList.Add(insertGameObject.transform.localPosition);
            }
        }

        for (int i = 0; i < gameObjectList.Count; ++i)
        {
            gameObjectList[i].transform.SetParent(theParentGameObject.transform);
            gameObjectList[i].transform.localPosition = localPositionList[i];
        }
    }

    /// <summary>
    /// 使用Map遍历一次全部，传入名字，获取节点
    /// </summary>
    /// <param name="rootGameObject">全局的话，可用GameObject.Find或者GameObject.FindWithTag，或者调用者自己逐级传入一个节点名字</param>
    /// <param name="gameobjectName">待查询的节点的名字</param>
    /// <returns></returns>
    public static GameObject FindGameObjectByName(GameObject rootGameObject, string gameobjectName)
    {
        // Builds a name map of the whole subtree on every call, so with duplicate names the last
        // one visited wins.
        Dictionary<string, GameObject> objectMap = new Dictionary<string, GameObject>();
        FindGameObjectByNameRecursive(objectMap, rootGameObject);

        if (objectMap.ContainsKey(gameobjectName))
        {
            return objectMap[gameobjectName];
        }

        return null;
    }

    /// <summary>
    /// 根据关键节点列表查找关键节点很便利，只需要列出一系列的关键路径节点既可以找到最终的节点位置
    /// 比如查本地Profile数据，只需要列出AccountDataModule，ProfileModule节点可以找到本地Profile数据节点对象
    /// </summary>
    /// <param name="rootGameObject">查找的根节点</param>
    /// <param name="keyNodeNames">关键节点列表</param>
    /// <returns></returns>
    public static GameObject FindGameObjectByName(GameObject rootGameObject, string[] keyNodeNames)
    {
        // With no root, the first name is resolved by a global GameObject.Find. Each later name is
        // then searched inside the object found for the previous one.
        GameObject findGameObject = null;
        if (!rootGameObject)
        {
            findGameObject = GameObject.Find(keyNodeNames[0]);
        }
        else
        {
            findGameObject = GameUtil.FindGameObjectByName(rootGameObject, keyNodeNames[0]);
        }

        for (int i = 1; i < keyNodeNames.Length; ++i)
        {
            findGameObject = GameUtil.FindGameObjectByName(findGameObject, keyNodeNames[i]);
        }

        return findGameObject;
    }

    /// <summary>
    /// 收集到所有节点，返回节点映射
    /// </summary>
    /// <param name="rootGameObject"></param>
    /// <returns></returns>
    public static Dictionary<string, GameObject> collectAllGameObjects(GameObject rootGameObject)
    {
        // Same name-keyed, last-visited-wins map as FindGameObjectByName, but the whole map is
        // returned.
        Dictionary<string, GameObject> objectMap = new Dictionary<string, GameObject>();
        collectAllGameObject(objectMap, rootGameObject);
        return objectMap;
    }

    private static void collectAllGameObject(Dictionary<string, GameObject> objectMap, GameObject gameObject)
    {
        if (objectMap.ContainsKey(gameObject.name))
        {
            objectMap[gameObject.name] = gameObject;
        }
        else
        {
            objectMap.Add(gameObject.name, gameObject);
        }

        for (int childIndex = 0; childIndex < gameObject.transform.childCount; ++childIndex)
        {
            collectAllGameObject(objectMap, gameObject.transform.GetChild(childIndex).gameObject);
        }
    }

    public static List<GameObject> collectAllGameObjectsInList(GameObject rootGameObject, ExcepteGameObjectType excepteGameObjectType = ExcepteGameObjectType.None)
    {
        List<GameObject> objectList = new List<GameObject>();

        collectAllGameObjectInListRecursion(objectList, rootGameObject, excepteGameObjectType);

        return objectList;
    }

    /// <summary>
    /// An object matching the exclusion type is dropped together with its whole subtree; kept
    /// objects are added parent before children.
    /// </summary>
    private static void collectAllGameObjectInListRecursion(List<GameObject> objectList, GameObject gameObject, ExcepteGameObjectType excepteGameObjectType)
    {
        if (IsExcepteGameObject(gameObject, excepteGameObjectType))
        {
            return;
        }

        objectList.Add(gameObject);

        for (int childIndex = 0; childIndex < gameObject.transform.childCount; ++childIndex)
        {
            collectAllGameObjectInListRecursion(objectList, gameObject.transform.GetChild(childIndex).gameObject, excepteGameObjectType);
        }
    }

    // for event system 
    public static void DispatchEvent(Int32 eventId, System.Object eventData)
    {
        // Wraps the id and payload into an EventObject and dispatches it through the EventSystem
        // singleton.
        EventObject evtObject = new EventObject(eventId, eventData);
        Singleton<EventSystem>.getSingleton().dispatchEvent(evtObject);
    }

    /// <summary>
    /// 获取GameObject对应屏幕坐标Rect
    /// </summary>
    /// <param name="gameObj"></param>
    /// <returns></returns>
    public static Rect GetGameObjectRectOnScreen(GameObject gameObj, ExcepteGameObjectType excepteGameObjectType = ExcepteGameObjectType.None)
    {
        // Combines the bounds of every MeshRenderer in the collected subtree. The first renderer
        // seeds the box and later ones extend it. If none is found, the default empty Bounds at
        // the world origin is projected.
        Boolean bGetFirst = false;
        Bounds tempBounds = new Bounds();
        List<GameObject> gameObjList = collectAllGameObjectsInList(gameObj, excepteGameObjectType);
        foreach (GameObject theGameObj in gameObjList)
        {
            MeshRenderer renderer = theGameObj.GetComponent<MeshRenderer>();
            if (null == renderer)
            {
                continue;
            }

            if (bGetFirst)
            {
                tempBounds.Encapsulate(renderer.bounds);
            }
            else
            {
                tempBounds.SetMinMax(renderer.bounds.min, renderer.bounds.max);
                bGetFirst = true;
            }
        }

        // Only the min and max corners of the world box are projected, and the depth from
        // WorldToScreenPoint is dropped when stored into the 2D Rect.
        return new Rect { min = Camera.main.WorldToScreenPoint(tempBounds.min), max = Camera.main.WorldToScreenPoint(tempBounds.max) };
    }

    /// <summary>
    /// Writes four corners with z = 0 in the order min/min, min/max, max/max, max/min, so
    /// worldCorner must have room for at least four entries.
    /// </summary>
    public static void Rect2WorldCorners(Rect rc, Vector3[] worldCorner)
    {
        worldCorner[0] = new Vector3(rc.min.x, rc.min.y, 0);
        worldCorner[1] = new Vector3(rc.min.x, rc.max.y, 0);
        worldCorner[2] = new Vector3(rc.max.x, rc.max.y, 0);
        worldCorner[3] = new Vector3(rc.max.x, rc.min.y, 0);
    }

    /// <summary>
    /// 普通效果音播放，公共的声音
    /// </summary>
    /// <param name="soundPath"></param>
    /// <param name="block"></param>
    public static void PlaySound(String soundPath, Boolean block = false)
    {
        // Every sound path is taken relative to "Sound/"; the three play methods differ only in
        // which AudioEffectManager channel they use.
        String strPath = "Sound/" + soundPath;
        Singleton<AudioEffectManager>.getSingleton().StartPlayDefaultAudioEffect(strPath, block);
    }

    //场景内中的声音，场景内的互动
    public static void PlaySceneEffectSound(String soundPath, Boolean block = false)
    {
        String strPath = "Sound/" + soundPath;
        Singleton<AudioEffectManager>.getSingleton().StartPlaySceneEffectAudioEffect(strPath, block);
    }
    //导购教程声音
    public static void PlayGuideTalkSound(String soundPath, Boolean block = false)
    {
        String strPath = "Sound/" + soundPath;
        Singleton<AudioEffectManager>.getSingleton().StartPlayGuideTalkAudioEffect(strPath, block);
    }

    /// <summary>
    /// 停止某个声音
    /// </summary>
    /// <param name="type"></param>
    public static void StopSound(NetMessageCommon.AudioEffectType type)
    {
        Singleton<AudioEffectManager>.getSingleton().StopAudioEffect(type);
    }

    /// <summary>
    /// If the effect resource cannot be loaded, it returns without logging or instantiating
    /// anything.
    /// </summary>
    public static void PlayEffect(GameObject objBundle, String effectPath, Boolean follow = false, float liftTime = 1.0f)
    {
        UnityEngine.Object obj = ResourcesManager.Load(effectPath, typeof(GameObject));
        if (null == obj)
        {
            return;
        }

        GameObject objEffect = (GameObject)(UnityEngine.Object.Instantiate(obj));

        PlayEffect(objBundle, objEffect, follow, liftTime);

        LogUtil.Info("Play Effect. effectPath" + effectPath);
    }

    /// <summary>
    /// Copies the anchor's world position, rotation and world scale onto the effect. With follow
    /// set, it is parented so it moves with the anchor, and AutoDestroy is given liftTime as its
    /// lifetime.
    /// </summary>
    public static void PlayEffect(GameObject objBundle, GameObject objEffect, Boolean follow = false, float liftTime = 1.0f)
    {
        objEffect.transform.position = objBundle.transform.position;
        objEffect.transform.localScale = objBundle.transform.lossyScale;
        objEffect.transform.rotation = objBundle.transform.rotation;
        if (follow)
        {
            objEffect.transform.SetParent(objBundle.transform);
        }

        objEffect.AddComponent<AutoDestroy>();
        objEffect.GetComponent<AutoDestroy>().m_lifeTime = liftTime;
    }

    /// <summary>
    /// Reuses an existing Shaker on the object, so repeated calls only overwrite its settings and
    /// restart it.
    /// </summary>
    public static void Shake(GameObject shakeGameObject, float shakeTime = 1.0f, float shakeDelta = 0.5f, float fps = 20.0f)
    {
        Shaker shaker = shakeGameObject.GetComponent<Shaker>();
        if (null == shaker)
        {
            shaker = shakeGameObject.AddComponent<Shaker>();
        }

        shaker.m_shakeTime = shakeTime;
        shaker.m_shakeDelta = shakeDelta;
        shaker.m_fps = fps;

        shaker.Play();
    }

    /// <summary>
    /// The three template getters look up LocalModelManager tables by id.
    /// </summary>
    public static Card_Card GetCardTemplate(int cardTemplateId)
    {
        return LocalModelManager.Instance.GetCard_CardModelInstance().GetElementById(cardTemplateId);
    }

    public static Strategy_Strategy GetStrategyTemplate(int strategyId)
    {
        return LocalModelManager.Instance.GetStrategy_StrategyModelInstance().GetElementById(strategyId);
    }

    public static PassiveSkill_PassiveSkill GetPassiveSkillTemplate(int passiveSkillId)
    {
        return LocalModelManager.Instance.GetPassiveSkill_PassiveSkillModelInstance().GetElementById(passiveSkillId);
    }


    /// <summary>
    /// Removes as many leading characters as the prefix has, without comparing them, and parses the
    /// rest as a card transfer id. Example: "ManualAnimationHelper_Card(Clone)_42" yields 42. Any
    /// non-integer remainder makes Int32.Parse throw.
    /// </summary>
    public static CardAvatarAsset GetCardAvatarAssetByManualAnimationHelperName(String gameObjectName)
    {
        String prefix = "ManualAnimationHelper_Card(Clone)_";
        String cardTransferIdString = gameObjectName.Substring(prefix.Length);
        int cardTransfer = Int32.Parse(cardTransferIdString);
        GameTableInScene gameTableInScene = GetGameTableInScene();

        CardAvatarAsset cardAvatarAsset = gameTableInScene.FindCardAvatarAssetByCardTransferId(cardTransfer);
        return cardAvatarAsset;
    }

    /// <summary>
    /// With None nothing is excluded. Otherwise each string in the object's ExceptGameObjectData
    /// list is parsed into the enum on every call, and Enum.Parse throws for names that are not
    /// members.
    /// </summary>
    public static Boolean IsExcepteGameObject(GameObject gameObj, ExcepteGameObjectType excepteGameObjectType)
    {
        if (ExcepteGameObjectType.None == excepteGameObjectType)
        {
            return false;
        }

        ExceptGameObjectData exceptGameObjectData = gameObj.GetComponent<ExceptGameObjectData>();
        if (null != exceptGameObjectData)
        {
            foreach (String exceptTypeString in exceptGameObjectData.m_exceptTypeList)
            {
                ExcepteGameObjectType exceptType = (ExcepteGameObjectType)System.Enum.Parse(typeof(ExcepteGameObjectType), exceptTypeString);
                if (exceptType == excepteGameObjectType)
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Planar distance that ignores z. Example: (0,0,5) and (3,4,-2) give 5.
    /// </summary>
    public static float DistanceOfXY(Vector3 posA, Vector3 posB)
    {
        if (posA.x == posB.x && posA.y == posB.y)
        {
            return 0.0f;
        }

        float x = posA.x - posB.x;
        float y = posA.y - posB.y;

        return (float)Math.Sqrt(x * x + y * y);
    }

    /// <summary>
    /// Creates the shadow object only when none with that name exists. If one is already in the
    /// scene, m_projectorShadow is left as it was, so GetProjectorShadow may still return null.
    /// </summary>
    public static void InitProjectorShadow()
    {
        GameObject objProjectorShadow = GameObject.Find("PG_ProjectorShadow");
        if (null == objProjectorShadow)
        {
            objProjectorShadow = new GameObject();
            objProjectorShadow.name = "PG_ProjectorShadow";
            m_projectorShadow = objProjectorShadow.AddComponent<ProjectorShadow>();
        }
    }
    public static ProjectorShadow GetProjectorShadow()
    {
        return m_projectorShadow;
    }

    public static GameConfig_GameConfig GetGameConfigTemplate(int gameConfigId)
    {
        return LocalModelManager.Instance.GetGameConfig_GameConfigModelInstance().GetElementById(gameConfigId);
    }

    public static string GetLocalString(string stringId, params object[] args) {
        // Looks up the simplified-Chinese string table by id and formats the text with args, so
        // placeholders in the text must match the arguments passed.
        string strText = LocalModelManager.Instance.GetLocalString_ChineseSimpleModelInstance().GetElementById(stringId).Value;
        return  string.Format(strText, args);
    }


    /// <summary>
    /// Maps a CompetitionType value to its display name; any other value gives an empty string.
    /// </summary>
    public static string GetCompetitionTypeName(int type)
    {
        string competitionTypeName = "";
        switch (type)
        {
            case (int)NetMessageCommon.CompetitionType.Relax:
                competitionTypeName = "自由赛";
                break;
            case (int)NetMessageCommon.CompetitionType.Fixed:
                competitionTypeName = "快速赛";
                break;
            case (int)NetMessageCommon.CompetitionType.Floating:
                competitionTypeName = "锦标赛";
                break;
            case (int)NetMessageCommon.CompetitionType.Master:
                competitionTypeName = "大师赛";
                break;
            case (int)NetMessageCommon.CompetitionType.Team:
                competitionTypeName = "团体赛";
                break;
        }

        return competitionTypeName;
    }

    /// <summary>
    /// Returns null when FiveGameApp has no socket component. Otherwise it gets or creates the
    /// client stored under the key built from ConstantUtil.IntZero, which IsMainClientSocket treats
    /// as the main socket.
    /// </summary>
    public static SocketClient GetSocketClient()
    {
        if (FiveGameApp.getSingleton().SocketClientComponent) {
            SocketClient socketClient = FiveGameApp.getSingleton().SocketClientComponent.GetOrCreateSocketClient(ConstantUtil.IntZero.ToString());
            return socketClient;
        }
        return null;
    }

    public static void RenderRateFull()
    {
        // Casts the configured target frame rate to int.
        FiveGameApp.getSingleton().RenderUtil.TargetFrameRate = (int)GameConfig
            .getSingleton().TargetFrameRate;
    }

    public static void RenderRateHalf()
    {
        // Halves the configured rate and truncates. Example: 45 becomes 22.
        FiveGameApp.getSingleton().RenderUtil.TargetFrameRate = (int)((float)GameConfig
            .getSingleton().TargetFrameRate / 2.0f);
    }

    /// <summary>
    /// Hides the table by moving it to x = -1000 instead of deactivating it, and switching it on
    /// puts it back at the stored position.
    /// </summary>
    public static void TurnOnOffGameTableInScene(Boolean on)
    {
        GameObject m_objGameTableInScene = FiveGameApp.getSingleton().ObjGameTableInScene;
        if (on)
        {
            m_objGameTableInScene.transform.position = m_vectorObjGameTableInScene;
        }
        else
        {
            m_objGameTableInScene.transform.position = new Vector3(-1000, 0, 0);
        }
    }

    public static void InitSchemeButton(GameObject objButton, string schemeTemplateId)
    {
        Singleton<DataModuleManager>.getSingleton().getDataModule<SchemeDataModule>(DataModuleName.SchemeDataModule)
            .InitSchemeButton(objButton, schemeTemplateId);
    }

    //判断传入的Socket是不是主socket（除开个人中心之类的socket）
    public static Boolean IsMainClientSocket(SocketClient socketClient)
    {
        // Reference comparison with the client returned by GetSocketClient.
        SocketClient instanceSocket = GetSocketClient();
        return instanceSocket == socketClient;
    }

    /// <summary>
    /// GetTextRenderWidth 获取string渲染长度
    /// </summary>
    /// <param name="str">str对象</param>
    /// <param name="textComponent">Text组件(Text.font 字体),Text(Compenment ui).text 渲染长度</param>
    /// <returns>渲染长度</returns>
    public static int GetTextRenderWidth(string str, UnityEngine.UI.Text textComponent)
    {

        // RequestCharactersInTexture makes sure the glyphs exist in the font texture at this size
        // and style, so that GetCharacterInfo returns real advances. The width is the sum of
        // per-character advances in pixels.
        Font font = textComponent.font;
        font.RequestCharactersInTexture(str, textComponent.fontSize, textComponent.fontStyle);

        CharacterInfo characterInfo = new CharacterInfo();

        char[] arr = str.ToCharArray();

        int width = 0;
        foreach (char c in arr)
        {
            font.GetCharacterInfo(c, out characterInfo, textComponent.fontSize);
            width += characterInfo.advance;
        }

        return width;
    }

    /// <summary>
    /// CutOff 按渲染长度截断string
    /// </summary>
    /// <param name="strIn">str对象</param>
    /// <param name="textComponent">Text组件(Text.font 字体),Text(Compenment ui).text 渲染长度</param>
    /// <param name="limitWidth">限制长度</param>
    /// <param name="suffix">后缀</param>
    /// <returns>渲染字符串</returns>
    public static string CutOff(string strIn, UnityEngine.UI.Text textComponent, int limitWidth = -1, string suffix = "...")
    {
        // -1 means using the Text's own rect width as the limit.
        if (limitWidth == -1)
        {
            Rect rect = textComponent.rectTransform.rect;
            limitWidth = (int)rect.width;
        }

        // A string that already fits is returned unchanged and gets no suffix.
        if (GetTextRenderWidth(strIn, textComponent) <= limitWidth)
        {
            return strIn;
        }

        string strReturn = string.Empty;
        // Grows a prefix plus suffix one character at a time and keeps the last one that is still
        // strictly narrower than the limit. Example: limit 100, 20 px per letter and 15 px for
        // "...": "abcd..." is 95 and "abcde..." is 115, so the result is "abcd...". If even one
        // letter plus the suffix is too wide, an empty string is returned.
        for (int index = 1; index <= strIn.Length; index++)
        {
            string str = strIn.Substring(0, index);
            str += suffix;
            if (GetTextRenderWidth(str, textComponent) >= limitWidth)
            {
                break;
            }

            strReturn = str;
        }

        return strReturn;
    }

    /// <summary>
    /// 设置棋手头像
    /// </summary>
    /// <param name="objHeadIcon">object</param>
    /// <param name="index">index</param>
    public static void SetHeadIcon(GameObject objHeadIcon, int index)
    {
        // Loads the sprite UI/HeadIcon/<index> from Resources; if no such asset exists, the Image
        // gets a null sprite.
        Sprite sprite = (Sprite)Resources.Load(string.Format("UI/HeadIcon/{0}", index), typeof(Sprite));
        objHeadIcon.GetComponent<Image>().sprite = sprite;
    }

    /// <summary>
    /// Emails the current log file path and account user name, then reports the same subject to the
    /// error reporter. The random Guid in the subject makes every report unique and lets the mail
    /// be matched with the report.
    /// </summary>
    public static void SendLogFile(String source)
    {
        MailSender mailSender = new MailSender();
        LogModule logModule = FiveGameApp.getSingleton().LogModule;

        // 必须停止日志模块，因为这里以下执行的代码会不断产生日志
        logModule.PauseLog("Send mail from SystemInfoPanelViewModule");

        Guid uuid = Guid.NewGuid();
        String subject = "[Log][Client][" + GameVersion.Version + "][" + Application.platform+ "][" + FiveGameApp.getSingleton().GameServerDomainAddress + "][" + GameVersion.Version + "][" + source + "][" + uuid + "]";
        mailSender.SendMailByOpenSmtp(subject, logModule.Outpath + "\n\n\t\t\t[ From : " + GameUtil.getAccountDataModule().UserName + " ]", new string[] { logModule.Outpath });

        FiveGameApp.getSingleton().MtaU3DReporter.ReportError("LogDetailInMail", new String[] { subject });

        // Logging resumes only after both the mail and the report have been sent, so their own log
        // output is not written into the file being sent.
        logModule.ResumeLog("Send mail from SystemInfoPanelViewModule");
    }

    /// <summary>
    /// Shared gray material used by setUIGray, loaded once when the class's static fields are
    /// initialized.
    /// </summary>
    protected static Material m_grayMat = (Material)ResourcesManager.Load("FrameWork/GrayColor", typeof(Material));


    public delegate void EventDelegate();
}
