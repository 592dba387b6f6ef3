/*
 * Per-connection state of the IOCP controller: the connected socket, one event args object for
 * receiving (with its own buffer) and one for sending, the buffers that collect received bytes
 * and bytes waiting to go out, and the SocketInfo and controller the connection belongs to.
 */
using System.Net.Sockets;
using System.Threading;
using ServerCommon;

namespace IOCP.Server
{
    public class AsyncUserToken
    {
        public SocketAsyncEventArgs ReceiveEventArgs { get; private set; }
        public SocketAsyncEventArgs SendEventArgs { get; private set; }
        public Socket ConnectSocket { get; set; }
        public DynamicBufferManager ReceiveBuffer { get; private set; }
        public DynamicBufferManager SendBuffer { get; private set; }
        /// <summary>One send in flight: taken before SendEventArgs is filled, given back when it completes.</summary>
        public Semaphore SendSemaphore { get; private set; }
        public SocketInfo SocketInfoRef { get; private set; }
        public AsyncIOCPController AsyncIOCPServer { get; private set; }

        public AsyncUserToken(int bufferSize)
        {
            ReceiveEventArgs = new SocketAsyncEventArgs();
            ReceiveEventArgs.UserToken = this;
            ReceiveEventArgs.SetBuffer(new byte[bufferSize], 0, bufferSize);
            SendEventArgs = new SocketAsyncEventArgs();
            SendEventArgs.UserToken = this;
            SendEventArgs.SetBuffer(new byte[bufferSize], 0, bufferSize);
            SendSemaphore = new Semaphore(1, 1);
            ReceiveBuffer = new DynamicBufferManager(bufferSize);
            SendBuffer = new DynamicBufferManager(bufferSize);
        }

        public void SetSocketInfo(SocketInfo socketInfo)
        {
            SocketInfoRef = socketInfo;
        }

        public void SetAsyncIOCPServer(AsyncIOCPController asyncIOCPServer)
        {
            AsyncIOCPServer = asyncIOCPServer;
        }
    }
}
