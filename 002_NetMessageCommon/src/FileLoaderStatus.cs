/// <summary>
/// Tracks a file load: waiting, then loading, then finished.
/// </summary>
public enum FileLoaderStatus
{
    /// <summary>
    /// 等待加载
    /// </summary>
    Wait,

    /// <summary>
    /// 正在加载
    /// </summary>
    Loading,

    /// <summary>
    /// 加载完毕
    /// </summary>
    Finish,
}
