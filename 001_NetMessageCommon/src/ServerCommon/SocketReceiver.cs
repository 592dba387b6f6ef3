/*
 * Two worker services take SocketInfo entries from a shared SocketInfoManager, filtered by
 * selector type and by the calling thread's id. SocketReceiver fails sockets whose heartbeat has
 * timed out, then reads raw bytes. It reads directly from the socket in Select mode or for
 * client-side sockets, and otherwise copies them out of the IOCP token's buffer. The bytes are
 * parsed into NetMessages. Serial-number control messages are consumed on the NetContext, and the
 * rest go to ReceiveMessageQ. SocketRelease closes and removes sockets marked Failed or WaitClose
 * once nothing is left to send. Both services register their worker threads with the manager and
 * call UnOccupied on each selected SocketInfo in a finally block, whatever path Process takes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;

namespace ServerCommon
{
    public class SocketReceiver : ClientServerCommon.XService
    {
        private SocketInfoManager socketInfoManager;
        private ClientServerCommon.MessageRegister messageRegister;

        public override ClientServerCommon.XServiceType GetServiceType()
        {
            return ClientServerCommon.XServiceType.SocketReceiver;
        }

        public override bool OnStart()
        {
            return true;
        }
        public override void OnStop()
        {
            
        }

        /// <summary>
        /// One step per client socket, never fewer than one: 0 sockets gives 1, 25 sockets gives
        /// 25.
        /// </summary>
        protected override int OnDynamicCalculateStepCount()
        {
            int clientSockets = socketInfoManager.ClientSocketList.Count;
            int count = Math.Max(1, clientSockets);
            return count;
        }

        public override void OnRun()
        {
            // Each returned SocketInfo goes through Process, whose finally block calls UnOccupied,
            // so every selected entry is released once in this pass.
            List<SocketInfo> list = socketInfoManager.NewSelect(SocketInfoSelectorType.Receiver, CurrentThreadId);
            foreach (SocketInfo socketInfo in list)
            {
                Process(socketInfo);
            }
        }

        /// <summary>
        /// Runs the timeout checks, reads available bytes, parses them, filters each message
        /// through the NetContext, queues the survivors and records statistics.
        /// </summary>
        public void Process(SocketInfo socketInfo)
        {
            
            try
            {
                // Server-side sockets fail when no heartbeat has come in for HeartBeatLimitPeriod
                // intervals. For example, a period of 3 and an interval of 10.0 fail a socket
                // after more than 30 seconds. SetFailed does not end this pass; the read below
                // still runs.
                if (socketInfo.socketInfoType == SocketInfoType.Server)
                {
                    if (TimeUtil.TimeSpanInSecond(socketInfo.lastHeartBeatTime, TimeUtil.NowDateTime()) > SocketConstant.HeartBeatLimitPeriod * m_heartBeatIntervalTime)
                    {
                        socketInfo.SetFailed();
                        LogUtilServer.All.Error("HeartBeat TimeOut. server close this socket. " + socketInfo.flag);
                    }
                }
                if (socketInfo.socketInfoType == SocketInfoType.Client)
                {
                    // Client-side sockets only time out while a heartbeat reply is still awaited,
                    // measured from the last heartbeat time.
                    if (socketInfo.waitLastHeartBeatReturn)
                    {
                        if (TimeUtil.TimeSpanInSecond(socketInfo.lastHeartBeatTime, TimeUtil.NowDateTime()) > SocketConstant.HeartBeatFeedbackTimeOut)
                        {
                            socketInfo.SetFailed();
                            LogUtilServer.All.Error("HeartBeatFeedback TimeOut. client close this socket. " + socketInfo.flag);
                        }
                    }
                }

                DateTime n = TimeUtil.NowDateTime();
                Int32 receiveNumber;
                byte[] readBuff = ReadReceiveBuff(socketInfo, out receiveNumber);
                // Null means nothing to read, the peer closed, or no IOCP token yet. The finally
                // block still releases the occupancy.
                if (readBuff == null)
                    return;

                if (receiveNumber > 0)
                {
                    List<ClientServerCommon.NetMessage> list = SocketInfo.OnReceiveBuffToNetMessages(socketInfo, readBuff, receiveNumber, this.messageRegister);

                    DateTime mtRecvParseDataEnd = TimeUtil.NowDateTime();
                    // Parse time is recorded in milliseconds, as seconds times 1000.
                    CommonDll.CommonUtils.Profermance.ProfermanceStatisticsManger.Instance.AddRecord(
                        "Receive Start -> End",
                        TimeUtil.TimeSpanInSecond(n, mtRecvParseDataEnd) * 1000
                        );

                    foreach (ClientServerCommon.NetMessage netMessage in list)
                    {
                        // Without a NetContext every parsed message skips the checks below and is
                        // queued as is.
                        if (socketInfo.NetContext != null)
                        {
                            if (netMessage.MessageId == NetMessageCommon.MessageType.SERVER_AUTH_COMPLETED)
                            {
                                // Only client-side sockets act on auth-completed. With no continue
                                // here, the message also falls through and is queued.
                                if (socketInfo.socketInfoType == SocketInfoType.Client)
                                {
                                    NetMessageCommon.ServerAuthCompleted msgObj = netMessage.ProbuffObject as NetMessageCommon.ServerAuthCompleted;
                                    socketInfo.SocketConnectorServiceRef.RebindThenConnectCompleted(socketInfo.NetContext as NetContextSocketConnector, msgObj.isReconnect);
                                }
                            }
                            else if (netMessage.MessageId == NetMessageCommon.MessageType.VALIDATE_LAST_SEND_SERIAL_NUMBER)
                            {
                                NetMessageCommon.ValidateLastSendSerialNumber probufObject = netMessage.ProbuffObject as NetMessageCommon.ValidateLastSendSerialNumber;
                                // A missing or different sender guid closes the socket. The return
                                // drops every later message in this batch and skips the statistics
                                // loop.
                                if (string.IsNullOrEmpty(socketInfo.NetContext.NetContextGuidOfLastReceiveSerailNumber)
                                    || !socketInfo.NetContext.NetContextGuidOfLastReceiveSerailNumber.Equals(probufObject.sendNetContextGuid)
                                    )
                                {
                                    LogUtilServer.All.Info("ValidateLastSendSerialNumber failed.");
                                    socketInfo.WantToClose("ValidateLastSendSerialNumber failed.");
                                    return;
                                    
                                }
                                else
                                {
                                    LogUtilServer.All.Info("ValidateLastSendSerialNumber success.");

                                    // The guid matches but the serial number does not, so a repair
                                    // request is stored on the context for later sending. The
                                    // validation message itself is never queued.
                                    if (socketInfo.NetContext.LastReceiveSerialNumber != probufObject.lastSendSerialNumber)
                                    {
                                        LogUtilServer.All.Warning("ValidateLastSendSerialNumber  index failed. "
                                            + socketInfo.flag + " "
                                            + socketInfo.NetContext.OnGetNetContextMark()
                                            + " LastReceivedSerialNumber = " + socketInfo.NetContext.LastReceiveSerialNumber
                                            + " LastReceiveMessageType = " + socketInfo.NetContext.LastReceiveMessageType
                                            + " NowRecvMsg = " + netMessage.ToString()
                                            );
                                        //request repair send message. 
                                        NetMessageCommon.RequestRepairSendMessage reqRepairSendMessage = new NetMessageCommon.RequestRepairSendMessage();
                                        reqRepairSendMessage.sendNetContextGuid = socketInfo.NetContext.NetContextGuidOfLastReceiveSerailNumber;
                                        reqRepairSendMessage.lastReceiveSerialNumber = socketInfo.NetContext.LastReceiveSerialNumber;
                                        reqRepairSendMessage.lastReceiveMessageType = socketInfo.NetContext.LastReceiveMessageType;
                                        socketInfo.NetContext.SetNeedRequestRepairSendMessage(reqRepairSendMessage);
                                    }
                                }
                                continue;
                            }
                            else if (netMessage.MessageId == NetMessageCommon.MessageType.SYNC_LAST_SEND_SERIAL_NUMBER)
                            {
                                NetMessageCommon.SyncLastSendSerialNumber probufObject = netMessage.ProbuffObject as NetMessageCommon.SyncLastSendSerialNumber;
                                // Takes the peer's last sent serial number, message type and guid
                                // as our last received values; the message is consumed here.
                                socketInfo.NetContext.SetLastReceivedSerialNumber(probufObject.lastSendSerialNumber, probufObject.lastSendMessageType, probufObject.sendNetContextGuid);
                                continue;
                            }
                            else if (netMessage.MessageId == NetMessageCommon.MessageType.REQUEST_REPAIR_SEND_MESSAGE)
                            {
                                // The peer's repair request is stored for the context to answer;
                                // it is not queued.
                                socketInfo.NetContext.SetNeedResponseRequestRepairSendMessage(netMessage.ProbuffObject as NetMessageCommon.RequestRepairSendMessage);
                                continue;
                            }
                            else
                            {
                                // Before the context is Authed, only messages that
                                // OnIsAuthNetMessage accepts go on; the rest are dropped with a
                                // warning.
                                if (socketInfo.NetContext.NetContextStatus != NetContextStatus.Authed)
                                {
                                    if (!socketInfo.NetContext.OnIsAuthNetMessage(netMessage))
                                    {
                                        LogUtilServer.All.Warning("OnIsAuthNetMessage false. " + socketInfo.flag + " " + socketInfo.NetContext.OnGetNetContextMark() + netMessage.ToString());
                                        continue;
                                    }
                                }

                                // When the context rejects this message's serial number, the
                                // message is dropped. A repair request built from the last
                                // accepted guid, serial and type is stored instead.
                                if (!socketInfo.NetContext.SetLastReceivedSerialNumber(netMessage))
                                {
                                    LogUtilServer.All.Warning("SetLastReceivedSerialNumber failed. "
                                        + socketInfo.flag + " "
                                        + socketInfo.NetContext.OnGetNetContextMark()
                                        + " LastReceivedSerialNumber = " + socketInfo.NetContext.LastReceiveSerialNumber
                                        + " LastReceiveMessageType = " + socketInfo.NetContext.LastReceiveMessageType
                                        + " NowRecvMsg = " + netMessage.ToString()
                                        );

                                    //request repair send message. 
                                    NetMessageCommon.RequestRepairSendMessage reqRepairSendMessage = new NetMessageCommon.RequestRepairSendMessage();
                                    reqRepairSendMessage.sendNetContextGuid = socketInfo.NetContext.NetContextGuidOfLastReceiveSerailNumber;
                                    reqRepairSendMessage.lastReceiveSerialNumber = socketInfo.NetContext.LastReceiveSerialNumber;
                                    reqRepairSendMessage.lastReceiveMessageType = socketInfo.NetContext.LastReceiveMessageType;
                                    socketInfo.NetContext.SetNeedRequestRepairSendMessage(reqRepairSendMessage);

                                    continue;
                                }
                            }
                        }

                        socketInfo.ReceiveMessageQ.Enqueue(netMessage);
                    }
                    // Statistics count every parsed message, including those consumed or dropped
                    // above.
                    foreach (ClientServerCommon.NetMessage netMessage in list)
                    {
                        socketInfo.NetMessageStatisticsRecord(SocketInfoSelectorType.Receiver, netMessage.MessageId);
                    }
                }
            }
            catch (Exception ex)
            {
                LogUtilServer.All.Error(ex.Message, ex);
                LogUtilServer.All.Info(socketInfo.flag + " shutdown socket ... SocketReceiver");
                // Any exception while reading or handling fails the socket so SocketRelease will
                // close it.
                socketInfo.SetFailed();
            }
            finally
            {
                // Runs on every exit, including the early returns, so the SocketInfo is never left
                // occupied by this pass.
                socketInfo.UnOccupied();
            }
            
        }

        public void Set(SocketInfoManager socketInfoManager)
        {
            this.socketInfoManager = socketInfoManager;
        }

        public void Set(ClientServerCommon.MessageRegister messageRegister)
        {
            this.messageRegister = messageRegister;
        }

        /// <summary>
        /// Default from SocketConstant; SocketListenService sets it from its own value at OnStart.
        /// </summary>
        double m_heartBeatIntervalTime = SocketConstant.HeartBeatIntervalTime;

        public void SetHeartBeatIntervalTime(double heartBeatIntervalTime)
        {
            this.m_heartBeatIntervalTime = heartBeatIntervalTime;
        }

        public override void OnNewWorkThread(int threadId)
        {
            // Registers each new worker thread so NewSelect can hand it its own share of sockets.
            socketInfoManager.RegisterThread(threadId);
        }

        /// <summary>
        /// Returns a byte array and the count of valid bytes in it, or null when nothing should be
        /// parsed. receiveNumber stays -1 when no read happens.
        /// </summary>
        private byte[] ReadReceiveBuff(SocketInfo socketInfo, out Int32 receiveNumber)
        {
            receiveNumber = -1;

            // Client-side sockets are always read directly, even when the module type is
            // AsyncEvent.
            if (socketInfo.socketInfoType == SocketInfoType.Client
                || SocketConstant.SocketModuleType == ServerCommon.SocketModuleType.Select)
            {
                // Without data Receive on a non-blocking socket would throw; skipping here avoids
                // that. A socket that is readable with nothing to read was shut down by the peer, and
                // goes on to the Receive below, which reads 0.
                if (socketInfo.socket.Available == 0 && !socketInfo.socket.Poll(0, SelectMode.SelectRead))
                    return null;

                DateTime mtRecvTime = TimeUtil.NowDateTime();
                // One Receive reads at most ReceiveBufferSize bytes; anything beyond stays in the
                // socket for the next pass.
                byte[] buff = new byte[socketInfo.socket.ReceiveBufferSize];
                receiveNumber = socketInfo.socket.Receive(buff);
                // A 0-byte read means the peer shut the connection down, so the socket is failed
                // and null returned.
                if (receiveNumber > 0)
                {
                    return buff;
                }
                else
                {
                    LogUtilServer.All.Info("socket receive complete, and client shutdown socket.");
                    LogUtilServer.All.Info(socketInfo.flag + " shutdown socket ... SocketReceiver.");
                    socketInfo.SetFailed();
                    return null;
                }
            }
            else if (SocketConstant.SocketModuleType == ServerCommon.SocketModuleType.AsyncEvent)
            {
                // The IOCP controller hands the token over just after the accept has added the
                // socket; until then nothing can have arrived.
                if (socketInfo.AsyncUserTokenRef == null)
                    return null;
                // Holding the lock across count, copy and Clear makes them one step against any
                // other code that locks the same buffer object.
                lock (socketInfo.AsyncUserTokenRef.ReceiveBuffer)
                {
                    receiveNumber = socketInfo.AsyncUserTokenRef.ReceiveBuffer.GetDataCount();
                    if (receiveNumber > 0)
                    {
                        // The copy is sized to exactly the data count, so the returned array has
                        // no unused tail.
                        byte[] buff = new byte[receiveNumber];
                        Array.Copy(socketInfo.AsyncUserTokenRef.ReceiveBuffer.Buffer, buff, receiveNumber);
                        socketInfo.AsyncUserTokenRef.ReceiveBuffer.Clear();
                        return buff;
                    }
                }

                return null;
            }
            return null;
        }

    }

    /// <summary>
    /// Closes and removes sockets selected for release. A socket still waiting to close is skipped
    /// until it can be closed.
    /// </summary>
    class SocketRelease : ClientServerCommon.XService
    {
        private SocketInfoManager socketInfoManager;

        public override ClientServerCommon.XServiceType GetServiceType()
        {
            return ClientServerCommon.XServiceType.SocketRelease;
        }

        public override bool OnStart()
        {
            return true;
        }
        public override void OnStop()
        {
        }

        public override void OnRun()
        {
            // Every selected entry goes through Process, which always calls UnOccupied in its
            // finally block.
            List<SocketInfo> recyclersList = socketInfoManager.NewSelect(SocketInfoSelectorType.Release, CurrentThreadId);
            foreach (SocketInfo socketInfo in recyclersList)
            {
                Process(socketInfo);
            }
        }

        public void Process(SocketInfo socketInfo)
        {
            
            try
            {
                // Sockets in any other status are left alone; the finally block still releases
                // them.
                if (socketInfo.SocketInfoStatus != SocketInfoStatus.WaitClose
                    && socketInfo.SocketInfoStatus != SocketInfoStatus.Failed)
                    return;

                Socket clientSocket = socketInfo.socket;

                // && binds tighter than ||. The socket closes if it Failed, if its close delay has
                // passed, or if its send queue is empty and it has no context or the context's
                // WaitSendMessage is empty. A WaitClose socket with 3 queued messages inside the
                // delay stays open until a later pass.
                if (socketInfo.SocketInfoStatus == SocketInfoStatus.Failed
                    || socketInfo.isOverCloseDelayTime() || socketInfo.SendMessageQ.Count == 0
                    && (socketInfo.NetContext == null || socketInfo.NetContext != null && socketInfo.NetContext.WaitSendMessage.Count == 0)
                    )
                {
                    socketInfo.close();

                    if (socketInfo.NetContext != null)
                    {
                        LogUtilServer.All.Debug(socketInfo.flag + "set socketInfo.NetContext = null");
                        // Detaching the context means it no longer points at a closed SocketInfo.
                        socketInfo.NetContext.SetSocketInfo(null);
                    }

                    // Removing from the manager keeps the closed socket from being selected again
                    // by any worker.
                    socketInfoManager.Remove(socketInfo);
                }
                else
                {
                    LogUtilServer.All.Info(socketInfo.flag + " can't close socket. have wait send message");
                }
            }
            catch (Exception ex)
            {
                // If close throws, Remove is not reached, so the entry stays in the manager for a
                // later pass.
                LogUtilServer.All.Error(socketInfo.flag + " close socket Exception : ", ex);
            }
            finally
            {
                socketInfo.UnOccupied();
            }
        }

        public void Set(SocketInfoManager socketInfoManager)
        {
            this.socketInfoManager = socketInfoManager;
        }

        public override void OnNewWorkThread(int threadId)
        {
            // Registers the release thread with the manager, as the receiver does.
            socketInfoManager.RegisterThread(threadId);
        }

    }
}
