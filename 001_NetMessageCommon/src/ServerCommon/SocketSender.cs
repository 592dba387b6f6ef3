/*
 * Runs as a worker service that drains outgoing messages for sockets and writes them to the
 * network. On each OnRun, a worker thread asks the SocketInfoManager for the sockets selected for
 * it as sender and calls Process on each one. Process gathers one batch per socket: a heartbeat
 * when due, repair requests and resends, then the queued messages. On client sockets it holds back
 * non-auth messages while authentication is pending. SendNetMessageList encodes the whole batch
 * into one stream, writes it with a bounded number of passes, then records timing statistics and
 * per-message logs. Both Set overloads must be called before the service runs, since OnRun and the
 * send path use those fields directly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ServerCommon;
using ClientServerCommon;

using System.Net.Sockets;
using System.Collections.Concurrent;
using System.Diagnostics;
using NetMessageCommon;
using CommonDll.CommonUtils.Profermance;

namespace ServerCommon
{
    public class SocketSender : XService
    {
        private SocketInfoManager socketInfoManager = null;
        private MessageRegister messageRegister = null;

        public override bool OnStart()
        {
            return true;
        }
        public override void OnStop()
        {
        }

        protected override int OnDynamicCalculateStepCount()
        {
            // The step count follows the number of client sockets but is never less than 1, so a
            // manager with no clients still yields one step.
            int socketCnt = socketInfoManager.ClientSocketList.Count;
            int cnt = Math.Max(1, socketCnt);
            return cnt;
        }
        private int m_hitCount = 0;
        public override void OnRun()
        {
            List<SocketInfo> selectedClientSocketInfoList = socketInfoManager.NewSelect(SocketInfoSelectorType.Sender, CurrentThreadId);
            foreach (SocketInfo item in selectedClientSocketInfoList)
            {
                Process(item);
            }
        }
        public void Process(SocketInfo socketInfo)
        {
            // The early returns for a missing context or an empty batch release the socket
            // themselves. The normal send and the catch path fall through to the final UnOccupied.
            // Messages are added in a fixed order, so within one batch the heartbeat and repair
            // messages are encoded ahead of the queued messages.
            NetContext netContext = socketInfo.NetContext;
            List<NetMessage> netMessageList = new List<NetMessage>();

            try
            {
                // A client socket waiting to close only flushes what is already queued; no
                // heartbeat, repair handling or auth filtering is applied.
                if (socketInfo.socketInfoType == SocketInfoType.Client &&
                    socketInfo.SocketInfoStatus == SocketInfoStatus.WaitClose)
                {
                    netMessageList.AddRange(socketInfo.SendMessageQ.DequeueList());
                }
                else
                {
                    // 没有 context，可以空跑掉了
                    if (netContext == null)
                    {
                        socketInfo.UnOccupied();
                        return;
                    }
                    if (socketInfo.socketInfoType == SocketInfoType.Client)
                    {
                        // A heartbeat goes out once the seconds since lastHeartBeatTime exceed
                        // HeartBeatIntervalTime. lastHeartBeatTime is reset before the message is
                        // built, so the next one waits a full interval.
                        if (TimeUtil.TimeSpanInSecond(socketInfo.lastHeartBeatTime, TimeUtil.NowDateTime()) > socketInfo.HeartBeatIntervalTime)
                        {
                            socketInfo.lastHeartBeatTime = TimeUtil.NowDateTime();
                            socketInfo.waitLastHeartBeatReturn = true;
                            NetHeartBeat hb = new NetMessageCommon.NetHeartBeat();
                            hb.timeStamp = TimeUtil.DateTimeToString(TimeUtil.NowDateTime());
                            NetMessage lastHeartBeatMessage = socketInfo.NetContext.ConvertProtobuffMsgToNetMessage(hb);
                            lastHeartBeatMessage.SetLoadTestLogicSendTime(TimeUtil.NowDateTime());
                            netMessageList.Add(lastHeartBeatMessage);
                        }
                    }
                

                    // The pending repair request is added once and then cleared, so it is not
                    // repeated on the next pass.
                    if (netContext.RequestRepairSendMessage != null)
                    {
                        NetMessage lastReceiveWrongMessage = socketInfo.NetContext.ConvertProtobuffMsgToNetMessage(netContext.RequestRepairSendMessage);
                        lastReceiveWrongMessage.SetLoadTestLogicSendTime(TimeUtil.NowDateTime());
                        netMessageList.Add(lastReceiveWrongMessage);
                        netContext.ClearRequestRepairSendMessage();
                    }
                    if (netContext.ResponseRequestRepairSendMessage != null)
                    {
                        RequestRepairSendMessage msg = netContext.ResponseRequestRepairSendMessage;
                        // The start index is lastReceiveSerialNumber itself, because the +1 and -1
                        // cancel, floored at 0. With lastReceiveSerialNumber 5 and eight cached
                        // messages, entries 5, 6 and 7 are resent; a negative value resends the
                        // whole cache.
                        for (int i = Math.Max(0 , msg.lastReceiveSerialNumber + 1 - 1); i < socketInfo.NetContext.TempCachedSendMessage.Count; i++)
                        {
                            if (socketInfo.NetContext.TempCachedSendMessage[i] == null)
                            {
                                LogUtilServer.All.Info("socketInfo.NetContext.TempCachedSendMessage[i] == null. " + socketInfo.NetContext.TempCachedSendMessage.ToString());
                                continue;
                            }
                            netMessageList.Add(socketInfo.NetContext.TempCachedSendMessage[i]);
                            // A null cache entry is logged above and skipped, so only non-null
                            // entries reach this line.
                            LogUtilServer.All.Info("ResponseRequestRepairSendMessage Resend. " + socketInfo.NetContext.TempCachedSendMessage[i].ToStringDetail());

                        }
                        netContext.ClearResponseRequestRepairSendMessage();

                        LogUtilServer.All.Info("ResponseRequestRepairSendMessage. lastReceiveSerialNumber = " + msg.lastReceiveSerialNumber);
                    }
                    
                    // While authing, a client socket sends only auth and base messages. Every
                    // other message in the batch, queued or not, is moved to
                    // SendInAuthingNetMessageList. Removal happens in a second loop because the
                    // list cannot change while foreach is enumerating it.
                    if (netContext.NetContextStatus == NetContextStatus.WaitAuthing)
                    {
                        netMessageList.AddRange(socketInfo.SendMessageQ.DequeueList());
                        if (netContext.SocketInfo.socketInfoType == SocketInfoType.Client)
                        {
                            List<NetMessage> tempRemoveInWaitAuthingList = null;
                            foreach (NetMessage msg in netMessageList)
                            {
                                NetMessage netMessage = msg;
                                if (!netContext.OnIsAuthNetMessage(netMessage) && !SocketConstant.IS_NET_BASE_MESSAGE_BASE(netMessage.MessageId))
                                {
                                    netContext.SendInAuthingNetMessageList.Add(netMessage);
                                    if (tempRemoveInWaitAuthingList == null)
                                    {
                                        tempRemoveInWaitAuthingList = new List<NetMessage>();
                                    }
                                    tempRemoveInWaitAuthingList.Add(netMessage);
                                    LogUtilServer.All.Info("Cache NetMessage In Authing. " + netMessage.ToStringDetail());
                                    
                                }
                            }
                            if (tempRemoveInWaitAuthingList != null)
                            {
                                foreach (NetMessage msg in tempRemoveInWaitAuthingList)
                                {
                                    NetMessage netMessage = msg;
                                    netMessageList.Remove(netMessage);
                                }
                            }
                            
                        }
                    }
                    else
                    {                       
                        List<NetMessage> tmpSendMessageList = socketInfo.SendMessageQ.DequeueList();
                        netMessageList.AddRange(tmpSendMessageList);                      
                    }
                }

                if (netMessageList.Count == 0)
                {
                    // An empty batch releases the socket and skips encoding.
                    socketInfo.UnOccupied();
                    return;
                }
                SendNetMessageList(socketInfo, netMessageList);
            }
            catch (Exception e)
            {
                // Any exception while building or sending the batch marks the socket failed; the
                // socket is still released after the catch.
                LogUtilServer.All.Error(socketInfo.flag + "Throw in sending : " + e.Message, e);
                socketInfo.SetFailed();
            }
            socketInfo.UnOccupied();
        }

        private void SendNetMessageList(SocketInfo socketInfo, List<NetMessage> netMessageList)
        {
            // All messages share one encoded stream. Each pass copies the unsent tail into a new
            // buffer and advances by the count that Send reports. If bytes remain after
            // maxSendCount passes, the socket is marked failed and the method returns before any
            // statistics or logging, leaving the list as it was. On success the caller's list is
            // cleared.
            DateTime start = TimeUtil.NowDateTime();
            Socket handlerSocket = null;
            handlerSocket = socketInfo.socket;
            MemoryStream memStreamSendpackage = NetTools.encodeNetMessage2StreamSendPackage(netMessageList, messageRegister.ProbuffRegister);
            memStreamSendpackage.Position = 0;
            if (memStreamSendpackage.Length > 0)
            {
                LogUtilServer.All.Debug("Hint count. Send threadId = " + CurrentThreadId + " hitCount = " + m_hitCount);
                m_hitCount = 0;
            }
            int sendedLength = 0;

            // This caps the number of Send calls at length / SEND_SAFE_VALUE + 1, so a socket that
            // keeps taking partial writes cannot loop forever.
            int maxSendCount = (int)(memStreamSendpackage.Length / (float)SocketParam.SEND_SAFE_VALUE) + 1;
            // For example, a 10000-byte package with a SEND_SAFE_VALUE of 4096 gives 2 after the
            // cast, so at most 3 passes.
            while (sendedLength < memStreamSendpackage.Length && maxSendCount > 0)
            {
                int remainSendByteLength = (int)(memStreamSendpackage.Length - sendedLength);
                byte[] tempSendBuffer = new byte[remainSendByteLength];
                memStreamSendpackage.Position = sendedLength;
                memStreamSendpackage.Read(tempSendBuffer, 0, remainSendByteLength);

                // An accepted socket is non-blocking: wait until it can take more bytes, or Send
                // throws WouldBlock once its buffer is full.
                handlerSocket.Poll(SocketParam.SOCKET_TIME_OUT * 1000, SelectMode.SelectWrite);
                int cur = handlerSocket.Send(tempSendBuffer);
                int zero = handlerSocket.Send(tempSendBuffer, 0, 0, SocketFlags.None);
                LogUtilServer.All.Debug("send partical. len = " + cur + " of " + memStreamSendpackage.Length);
                sendedLength += cur;
                socketInfo.sendTotalLength += cur;
                maxSendCount--;

            }
            // The first check logs only when the pass limit ran out. The second fails the socket
            // whenever bytes remain, however the loop ended.
            if (maxSendCount == 0 && sendedLength < memStreamSendpackage.Length)
            {
                LogUtilServer.All.Error("Socket Can't send all data");
            }
            if (sendedLength < memStreamSendpackage.Length)
            {

                LogUtilServer.All.Error(socketInfo.flag + " didn't send all msg data.");
                socketInfo.SetFailed();
                return;
            }          
            DateTime end = TimeUtil.NowDateTime();
            ProfermanceStatisticsManger.Instance.AddRecord("Send Start -> End", TimeUtil.TimeSpanInSecond(start, end) * 1000);
            
            foreach (NetMessage msg in netMessageList)
            {
                // For heartbeat and repair messages, LoadTestLogicSendTime is set in Process, so
                // this measures the milliseconds from that moment to the end of the write.
                ProfermanceStatisticsManger.Instance.AddRecord("Send Logic -> Socket", TimeUtil.TimeSpanInSecond(msg.LoadTestLogicSendTime, end) * 1000);

                // Levels are compared for equality, so per-message lines are logged only when the
                // setting is exactly DeepDebug or Debug.
                if (LogUtilServer.LogLevelSetting == LogLevel.DeepDebug)
                {
                    string info = "SEND MSG. " + socketInfo.DetailFlag + msg.ToStringDetail();
                    LogUtilServer.All.DeepDebug(info);
                }
                else if (LogUtilServer.LogLevelSetting == LogLevel.Debug)
                {
                    LogUtilServer.All.Debug("SEND MSG. " + socketInfo.DetailFlag + msg.ToString());
                }
                socketInfo.NetMessageStatisticsRecord(SocketInfoSelectorType.Sender, msg.MessageId);
            }
            netMessageList.Clear();
            LogUtilServer.All.Debug(socketInfo.flag + " send ... size " + sendedLength);
        }
        public void ForceSendRemainMessage(SocketInfo socketInfo)
        {
            // This sends whatever is queued straight away, bypassing heartbeat, repair and auth
            // filtering, and does not call UnOccupied. An empty queue returns without sending.
            try
            {
                List<NetMessage> netMessageList = socketInfo.SendMessageQ.DequeueList();
                if (netMessageList.Count == 0)
                {
                    return;
                }
                SendNetMessageList(socketInfo, netMessageList);
            }
            catch (Exception e)
            {
                LogUtilServer.All.Error(e.Message, e);             
                socketInfo.SetFailed();
            }
        }

        public override XServiceType GetServiceType()
        {
            return XServiceType.SocketSender;
        }

        public void Set(SocketInfoManager socketInfoManager)
        {
            this.socketInfoManager = socketInfoManager;
        }

        public void Set(MessageRegister messageRegister)
        {
            this.messageRegister = messageRegister;
        }

        public override  void OnNewWorkThread(int threadId)
        {
            // Each new worker thread id is registered with the manager; OnRun later passes the
            // running thread's CurrentThreadId to NewSelect.
            socketInfoManager.RegisterThread(threadId);
        }
    }
}
