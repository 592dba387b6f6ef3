/// <summary>
/// 界面层级。数值越大越靠上，顺序与 ViewModuleManager.setUICanvas 中各层根节点的绘制顺序一致。
/// </summary>
public enum ViewLayer
{
    /// <summary>
    /// Values follow declared order: VL_BOTTOM is 0 and VL_LOADING, the last, is 12.
    /// </summary>
    VL_BOTTOM,
    VL_NORMAL1,
    VL_NORMAL1_1,
    VL_NORMAL2,
    VL_NORMAL3,
    VL_CHAT,
    VL_CHAT2,
    VL_TOP,
    VL_TIPS,
    VL_PROMPT,
    VL_GUIDE,
    VL_STORY,
    VL_LOADING,
}
