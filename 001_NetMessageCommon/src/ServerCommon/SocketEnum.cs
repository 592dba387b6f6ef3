/*
 * States and kinds shared by the socket services. SocketInfoSelectorType values index the
 * per-selector arrays of SocketInfo, so they run from 0 without gaps. SocketInfoType keeps Server
 * as 0: a socket accepted by the listen service is a server-side socket before anything binds it.
 */
namespace ServerCommon
{
    public enum SocketModuleType
    {
        Select,
        AsyncEvent,
    }

    public enum SocketInfoType
    {
        Server,
        Client,
    }

    public enum SocketInfoStatus
    {
        New,
        Working,
        WaitClose,
        Closed,
        Failed,
    }

    public enum SocketInfoSelectorType
    {
        Receiver,
        Sender,
        LogicProcesser,
        Release,
    }

    public enum NetContextStatus
    {
        New,
        WaitAuthing,
        Authed,
        WaitRemove,
    }
}
