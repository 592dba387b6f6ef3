/// <summary>
/// An event that TimeTaskManager dispatches once ExpireTime has passed.
/// </summary>
public class TimeTask
{
    public double ExpireTime = 0;
    public int EventId = 0;
    public object EventData = null;
    public NetMessageCommon.LogLevel logLevel = NetMessageCommon.LogLevel.Info;
    // A new task with the same event id (and the same data) replaces the one already queued.
    public bool ReplaceByEventId = false;
    public bool ReplaceByEventData = false;
}
