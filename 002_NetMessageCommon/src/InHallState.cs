/// <summary>
/// Runs the screen changes for the lobby. On entry it opens the top bar and refreshes it, but only
/// when it isn't already open, so re-entering does not open it twice. On exit it closes the top bar
/// if open and resets preload instantiation.
/// </summary>
public class InHallState : State
{
    public InHallState()
    {
    }

    public override void OnEnter()
    {
        //打开能布条面板
        if(!Singleton<ViewModuleManager>.getSingleton().isOpened(ViewModuleName.TopBarOfHallViewModule))
        {
            Singleton<ViewModuleManager>.getSingleton().openView(ViewModuleName.TopBarOfHallViewModule);
            Singleton<ViewModuleManager>.getSingleton().getViewModule<TopBarOfHallViewModule>(ViewModuleName.TopBarOfHallViewModule).Refresh();
        }
    }

    public override void OnExit()
    {
        //退出大厅注意关闭顶部条面板
        if (Singleton<ViewModuleManager>.getSingleton().isOpened(ViewModuleName.TopBarOfHallViewModule))
        {
            Singleton<ViewModuleManager>.getSingleton().closeView(ViewModuleName.TopBarOfHallViewModule,false);
        }

        //退出大厅后需要做一些预创建对象
        ResourcesManager.ResetPreloadInstantiates();
    }

    public override string OnGetName()
    {
        return StateName.InHallState;
    }
}
