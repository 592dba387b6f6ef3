// 登录界面 冷静渠道的调试版：不接渠道SDK，用账号密码登录，同官方登录界面
internal class TorreTorLoginDebugPanel : OfficeLoginPanel
{
    /// <summary>
    /// Adds nothing: the module goes straight to OfficeLoginPanel's constructor.
    /// </summary>
    public TorreTorLoginDebugPanel(LoginPanelViewModule mudule)
        : base(mudule)
    {
    }
}
