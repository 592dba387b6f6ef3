/// <summary>
/// Names the tabs of a debug GUI: server and account switching, animation, GM commands, load
/// testing, SDK calls, and miscellaneous tools.
/// </summary>
public enum DebugGuiPanelType
{
    /// <summary>
    /// 跳转服务器
    /// </summary>
    SwitchServerPanel,
    /// <summary>
    /// Switch账号
    /// </summary>
    SwitchPanel,

    AnimationPanel,
    /// <summary>
    /// GM命令
    /// </summary>
    GmCommandPanel,
    /// <summary>
    /// 压力测试
    /// </summary>
    LoadTestPanel,
    /// <summary>
    /// 杂七杂八
    /// </summary>
    OtherPanel,
    /// <summary>
    /// Sdk接口
    /// </summary>
    SDKPanel,
}
