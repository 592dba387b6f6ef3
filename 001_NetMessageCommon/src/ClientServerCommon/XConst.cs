/*
 * Names service kinds and three priority levels; the members carry no explicit values, so each
 * number is its position, with High being 0, and inserting a member renumbers the ones after it.
 */
namespace ClientServerCommon
{
    public enum XServiceType
    {
        LogicServiceBaseClass,
        SocketReceiver,
        SocketSender,
        SocketListenService,
        SocketConnector,
        SocketRelease,
        MainLogicService,
        AsyncDataBaseService,
        AsyncDataBaseExecutor,
        DatabaseExecutor,
        DatabaseService,
        HttpClientExecutor,
        HttpClientService,
        DbLogService,

        HttpServerExecutor,
        HttpServerService,
    };

    public enum XPrior
    {
        High,
        Normal,
        Low
    };
}
