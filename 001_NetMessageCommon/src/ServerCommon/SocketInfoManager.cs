/*
 * Keeps the list of connections under ClientSocketListLock and gives them to worker threads. Each
 * thread first registers its id with RegisterThread. select then walks the list from that thread's
 * last index and skips entries that are occupied, still cooling down for that selector type, or
 * not ready according to CanSelected; it marks the chosen entry Selected and Occupied. NewSelect
 * instead claims every free, cooled-down entry at once without calling CanSelected. On shutdown,
 * CloseAll marks each entry WaitClose and OnStop waits until Remove has emptied the list.
 */
using System;
using System.Collections.Generic;
using System.Threading;

using NetMessageCommon;

namespace ServerCommon
{
    /// <summary>
    /// 管理客户端SocketInfo的
    /// 主要是加锁、 添加、删除、提供选择器， 访问工具类
    /// </summary>
    public class SocketInfoManager
    {
        private NetContextManager m_netContextManagerRef;

        private List<SocketInfo> m_clientSocketList = new List<SocketInfo>();
        public List<SocketInfo> ClientSocketList
        {
            get
            {
                return m_clientSocketList;
            }
        }

        public NetContextManager NetContextManagerRef
        {
            get
            {
                return m_netContextManagerRef;
            }
            set
            {
                m_netContextManagerRef = value;
            }
        }

        /// <summary>
        /// Add, Remove, RegisterThread, CloseAll, select and NewSelect all lock this object;
        /// ClientSocketList returns the same list, so reads through it outside this lock are not
        /// synchronized with them.
        /// </summary>
        public object ClientSocketListLock = new object();

        /// <summary>
        /// Maps a thread id to the index of the last entry given to that thread, or to the list
        /// length after a scan that found nothing.
        /// </summary>
        private Dictionary<int, int> m_selectLastIndexs = new Dictionary<int, int>();

        /// <summary>
        /// NewSelect uses this interval, while select uses each SocketInfo's own
        /// OccupiedIntervalTime.
        /// </summary>
        private int m_occupiedIntervalTime = SocketConstant.OccupiedIntervalTime; 

        public int OccupiedIntervalTime
        {
            get 
            {
                return m_occupiedIntervalTime;
            }
        }

        public void RegisterThread(int threadId)
        {
            lock (ClientSocketListLock)
            {
                LogUtilServer.All.Info("RegisterThread. threadId = " + threadId.ToString());
                // Dictionary.Add throws if the same thread id registers twice; select returns null
                // for any thread that never registered.
                m_selectLastIndexs.Add(threadId, 0);
                foreach (KeyValuePair<int, int> keyValuePair in m_selectLastIndexs)
                {
                    LogUtilServer.All.Info("  key = " + keyValuePair.Key.ToString() + " value = " + keyValuePair.Value.ToString());
                }
            }
        }

        private int GetSelectLastIndex(int threadId)
        {
            // Neither helper takes the lock; select calls them while holding it and checks
            // ContainsKey first, because an unknown id would throw here.
            return m_selectLastIndexs[threadId];
        }

        private void SetSelectLastIndex(int threadId, int index)
        {
            m_selectLastIndexs[threadId] = index;
        }

        public void SetOccupiedIntervalTime(int occupiedIntervalTime)
        {
            m_occupiedIntervalTime = occupiedIntervalTime;
        }

        //流程： stop-> CloseAll->等待关闭->shutdown
        public void OnStop()
        {
            // Sleeps in 1 ms steps, reading Count without the lock, and returns only when the list
            // is empty, so it keeps waiting until Remove has taken out every entry.
            while (m_clientSocketList.Count > 0)
            {
                System.Threading.Thread.Sleep(1);
            }

            LogUtilServer.All.Info(">>> SocketServer stop all client socket");
        }

        /// <summary>
        /// 关闭全部
        /// </summary>
        public void CloseAll()
        {
            lock (ClientSocketListLock)
            {
                //设置标示， 已让socket线程结束socket生命
                foreach (SocketInfo socketInfo in m_clientSocketList)
                {
                    // WantToClose only logs for entries that are already WaitClose, Closed or
                    // Failed.
                    socketInfo.WantToClose("SocketInfoManager.CloseAll()");
                    LogUtilServer.All.Info("SocketInfoManager.CloseAll(). shutdown socket ...   " + socketInfo.flag);
                }

                // The connections stay in the list, marked WaitClose: the release selector closes
                // each one and removes it, which OnStop waits for.
            }
        }

        public void Add(SocketInfo info)
        {
            lock (ClientSocketListLock)
            {
                m_clientSocketList.Add(info);
            }
        }

        /// <summary>
        /// FreezedSocketList消息已经处理完了 可以删除了
        /// </summary>
        public void Remove(SocketInfo info)
        {
            lock (ClientSocketListLock)
            {
                // List.Remove does nothing for an entry that is not in the list.
                m_clientSocketList.Remove(info);
            }
        }

        private bool CanSelected(SocketInfoSelectorType type, SocketInfo socketInfo)
        {
            if (type == SocketInfoSelectorType.Receiver)
            {
                #region ASYNC_USE_TOKEN_IOCP_MODULE
                // In AsyncEvent mode, a client connection needs a token; a Failed one stays
                // selectable only while its token's receive buffer still holds data. All other
                // connections pass for Receiver.
                if (socketInfo.socketInfoType == SocketInfoType.Client && SocketConstant.SocketModuleType == SocketModuleType.AsyncEvent)
                {
                    if (socketInfo.AsyncUserTokenRef == null)
                    {
                        return false;
                    }
                    if (socketInfo.SocketInfoStatus == SocketInfoStatus.Failed)
                    {
                        if (socketInfo.AsyncUserTokenRef == null || socketInfo.AsyncUserTokenRef.ReceiveBuffer.GetDataCount() == 0)
                        {
                            return false;
                        }
                    }
                }
                #endregion
            }
            else if (type == SocketInfoSelectorType.Sender)
            {
                // A Failed connection is never sent on. With an empty queue, a pending repair
                // message still makes it selectable; otherwise a client waits for the heartbeat
                // interval (interval 5 s: 3 s since the last heartbeat gives false, 6 s gives
                // true), while a server connection stays selectable.
                if (socketInfo.SocketInfoStatus == SocketInfoStatus.Failed)
                {
                    return false;
                }
                if (socketInfo.SendMessageQ.Count == 0)
                {
                    if (socketInfo.NetContext != null && (socketInfo.NetContext.RequestRepairSendMessage != null || socketInfo.NetContext.ResponseRequestRepairSendMessage != null))
                    {
                        return true;
                    }

                    if (socketInfo.socketInfoType == SocketInfoType.Client)
                    {
                        if (TimeUtil.TimeSpanInSecond(socketInfo.lastHeartBeatTime, TimeUtil.NowDateTime()) <= socketInfo.HeartBeatIntervalTime)
                        {
                            return false;
                        }
                    }
                }
            }
            else if (type == SocketInfoSelectorType.LogicProcesser)
            {

            }
            else if(type == SocketInfoSelectorType.Release) 
            { 
                // Release takes only connections that are WaitClose or Failed; LogicProcesser
                // always passes.
                if (socketInfo.SocketInfoStatus != SocketInfoStatus.WaitClose && socketInfo.SocketInfoStatus != SocketInfoStatus.Failed)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// 根据frendSender、friendReceiver、sender、receiver不同的使用状态挑选出不同的Socket操作类
        /// </summary>
        /// <param name="type">需求类型，是receiver？是sender？是friendSender？...</param>
        /// <returns>返回符合条件的Socket</returns>
        public SocketInfo select(SocketInfoSelectorType type, int threadId)
        {
            int i = -1;
                lock (ClientSocketListLock)
                {
                    try
                    {
                        if (!m_selectLastIndexs.ContainsKey(threadId))
                        {
                            return null;
                        }
                        int ti = (int)type;
                        int lastIndex = GetSelectLastIndex(threadId);
                        // Starts just after the last index, wrapping to 0. The scan stops at the
                        // end of the list and does not wrap: with Count 5 and last index 2 it
                        // checks 3 and 4, stores 5 on a miss, and the next call starts at 0.
                        int nextIndex = lastIndex + 1 < m_clientSocketList.Count ? lastIndex + 1 : 0;

                        for (i = nextIndex; i < m_clientSocketList.Count; i++)
                        {
                            SocketInfo socketInfo = m_clientSocketList[i];

                            // socketInfo距离上次释放时间不足OccupiedIntervalTime
                            if (TimeUtil.NowMilliSecondsFast - socketInfo.LastUnoccupiedTimeTicks[(int)type] < socketInfo.OccupiedIntervalTime)
                                continue;

                            if (socketInfo.IsOccupied)
                            {
                                //自己在选自己被自己上次占用的socketInfo
                                // 不正常
                                if (socketInfo.LastOccupiedSocketInfoSelectorType == type && socketInfo.LastOccupiedThreadId == threadId)
                                {
                                    LogUtilServer.All.Debug("[ERROR] Owner occupy the occupied socketInfo. owner = " + socketInfo.LastOccupiedSocketInfoSelectorType + 
                                        " owner threadId = " + socketInfo.LastOccupiedThreadId);
                                }
                                continue;
                            }
                            if(!CanSelected(type, socketInfo))
                                continue;

                            // Both calls happen under the list lock, so no other thread can claim
                            // the entry between the checks and the occupy.
                            socketInfo.Selected(type);
                            socketInfo.Occupied(type, threadId);

                            SetSelectLastIndex(threadId, i);
                            return socketInfo;
                        }
                        SetSelectLastIndex(threadId, i);
                        return null;
                    }
                    catch (Exception ex)
                    {
                        // Any exception is logged with the scan state and turned into a null
                        // result.
                        LogUtilServer.All.Info("type = " + type.ToString() + " threadId = " + threadId + " i = " + i.ToString());
                        LogUtilServer.All.Info("m_selectLastIndexs.Count = " + m_selectLastIndexs.Count.ToString());
                        foreach (KeyValuePair<int, int> keyValuePair in m_selectLastIndexs)
                        {
                            LogUtilServer.All.Info("  key = " + keyValuePair.Key.ToString() + " value = " + keyValuePair.Value.ToString());
                        }
                        LogUtilServer.All.Error(ex.Message, ex);
                        return null;
                    }
                }
        }


        public List<SocketInfo> NewSelect(SocketInfoSelectorType type, int threadId)
        {
            List<SocketInfo> ret = new List<SocketInfo>();
            // Cutoff taken once before locking: with now 10000 and an interval of 50 it is 9950,
            // so an entry released at 9960 is skipped and one released at 9940 is taken.
            long tick = TimeUtil.NowMilliSecondsFast - OccupiedIntervalTime;

            lock (ClientSocketListLock)
            {
                foreach (SocketInfo socketInfo in m_clientSocketList)
                {
                    // socketInfo距离上次释放时间不足OccupiedIntervalTime
                    int typeIndex = (int)type;
                    if (socketInfo.IsOccupiedFastOnlyRead == 1)
                        continue;
                    if (socketInfo.LastUnoccupiedTimeTicks[typeIndex] > tick)
                        continue;
                    // Only this type's counter is zeroed; Selected is not called, so other
                    // counters and the last check times stay unchanged.
                    socketInfo.SocketSelectorTypeCounter[typeIndex] = 0;
                    // Every returned entry is occupied by threadId and stays skipped by select and
                    // NewSelect until UnOccupied is called on it.
                    socketInfo.Occupied(type, threadId);
                    ret.Add(socketInfo);
                }
            }
            return ret;
        }
    }
}
