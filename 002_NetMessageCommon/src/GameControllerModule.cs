namespace GameControllerModule
{
    /// <summary>
    /// 旧工程里的界面基类名字，与 ViewModule 相同。
    /// </summary>
    public abstract class ViewModule : global::ViewModule
    {
    }
}
