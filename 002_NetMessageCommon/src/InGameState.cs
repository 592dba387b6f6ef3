/*
 * Runs the screen changes for entering and leaving a match. On entry it saves and closes the open
 * panels except a kept set, opens the game panels, initialises the table and turns on preload
 * checks. On exit it reverses these steps in order and clears the table's scene objects.
 */
using System.Collections.Generic;

public class InGameState : State
{
    //进入游戏场景时不需要关闭的UI面板
    private List<string> exceptViewModuleNames;

    public InGameState()
    {
        // These panels are exempt from both caching and closing, so they stay as they are across
        // the change.
        List<string> names = new List<string>();

        names.Add(ViewModuleName.ChatGroupsPanelViewModule);
        names.Add(ViewModuleName.MatchGamePanelViewModule);
        names.Add(ViewModuleName.LoadingPanelViewModule);

        exceptViewModuleNames = names;
    }

    public override void OnEnter()
    {
        //入栈,关闭已经打开的面板
        Singleton<ViewModuleManager>.getSingleton().CacheAndClearViewModuleOpendStack();
        // The opened-stack is saved and cleared first, then panel state is cached and panels are
        // closed. The game panels open only after that, so they are not themselves cached or
        // closed.
        Singleton<ViewModuleManager>.getSingleton().cacheState(exceptViewModuleNames);
        Singleton<ViewModuleManager>.getSingleton().closeAllView(exceptViewModuleNames);
        
        //打开游戏面板
        Singleton<ViewModuleManager>.getSingleton().openView(ViewModuleName.GamePanelViewModule);
        Singleton<ViewModuleManager>.getSingleton().openView(ViewModuleName.GameControlPanelViewModule);

        //初始化游戏场景
        GameUtil.GetGameTableInScene().Init();

        //进入战斗场景后需要做一些预创建对象
        ResourcesManager.TurnOnOffPreloadCheck(true);
    }

    public override void OnExit()
    {
        //不在战斗场景，需要做一些预创建，防止卡顿。
        ResourcesManager.TurnOnOffPreloadCheck(false);

        //出栈
        Singleton<ViewModuleManager>.getSingleton().recoverWithCachedState(exceptViewModuleNames);
        Singleton<ViewModuleManager>.getSingleton().ResumeViewModuleOpendStack();

        //进入战斗场景时，将顶部信息条移除出栈，退出战斗场景时将顶部条信息的状态恢复。
        if(Singleton<ViewModuleManager>.getSingleton().isOpened(ViewModuleName.TopBarOfHallViewModule))
        {
            Singleton<ViewModuleManager>.getSingleton().getViewModule<TopBarOfHallViewModule>(ViewModuleName.TopBarOfHallViewModule).Refresh();
        }
        //进入游戏场景时，游戏场景的物体没有回收对象池,在此执行回收。
        GameUtil.ClearGameTableInScene();

        //退出战斗场景后后需要做一些预创建对象
        ResourcesManager.ResetPreloadInstantiates();
    }

    public override string OnGetName()
    {
        return StateName.InGameState;
    }
}
