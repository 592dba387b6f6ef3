/*
 * Names service kinds; the members carry no explicit values, so each number is its position, and
 * inserting a member renumbers the ones after it.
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
}
