/*
 * Abstract message router for a node identified by a local NetChannel and a long context mark.
 * Post finds the target's context mark, either from a fixed RouterList or from the subclass's
 * OnGetTargetNetContextMark. PostDirectly then asks OnGetNextTransferInfo for the next hop and
 * leaves building and sending the message to OnDeliverForPost. Messages already in flight go
 * through Transmit, which forwards them via OnDeliverForTransmit. BelongsLocalRouter tells whether
 * a received message is addressed to this node, and an IntInvalid context mark means no route.
 */
using System;
using ClientServerCommon;
using NetMessageCommon;
using ServerCommon;


namespace ServerCommon
{
    public abstract class NetContextRouter
    {
        public Guid Guid
        {
            get { return m_guid;  }
        }

        public string Flag
        {
            // Built on first read and then cached, so it keeps the channel as it was at that
            // moment.
            get {
                if (m_flag == null)
                {
                    m_flag = "[NetContextRouter][" +
                        Guid.ToString() + "][" +
                        LocalRouterNetChannel + "]";
                }

                return m_flag; }
        }

        public NetChannel LocalRouterNetChannel {
            get { return m_localRouterNetChannel; }
        }

        public long LocalRouterNetContextMark {
            get { return m_localRouterNetContextMark; }
        }

        public RouterList SelfFixedPostRouterList
        {
            get { return m_selfFixedPostRouterList; }
        }

        /// <summary>
        /// Random for each instance; it appears in Flag to tell routers apart in the logs.
        /// </summary>
        Guid m_guid = Guid.NewGuid();

        private string m_flag;

        private NetChannel m_localRouterNetChannel;
        //  这里暂时使用长整型
        private long m_localRouterNetContextMark;
        RouterList m_selfFixedPostRouterList;

        /// <summary>
        /// The subclass sends an existing message on toward the given next hop.
        /// </summary>
        protected abstract void OnDeliverForTransmit(NetMessage netMessage, NetChannel nextTransferNetChannel, long nextTransferNetContextMark);

        /// <summary>
        /// The subclass wraps msg into a NetMessage addressed to the final target, sends it through
        /// the next hop and returns it.
        /// </summary>
        protected abstract NetMessage OnDeliverForPost(NetChannel targetNetChannel, long targetNetContextMark, object msg,
            NetChannel nextTransferNetChannel, long nextTransferNetContextMark);

        /// <summary>
        /// The subclass maps a source channel, a target channel and a caller value to the target's
        /// context mark, or returns IntInvalid when there is no route.
        /// </summary>
        protected abstract long OnGetTargetNetContextMark(NetChannel self, NetChannel target, long userId);

        public NetContextRouter(NetChannel netChannel , long localRouterNetContextMark)
        {
            // Both fields are set before the log call below reads Flag; reading Flag earlier would
            // cache it with an unset channel.
            m_localRouterNetChannel = netChannel;
            m_localRouterNetContextMark = localRouterNetContextMark;

            LogUtilServer.All.Info(Flag + "NetContextRouter(). LocalRouterNetChannel = " + LocalRouterNetChannel
                + " LocalRouterNetContextMark = " + LocalRouterNetContextMark + " ");
        }

        public void ForceResetLocalRouterNetContextMark(long newLocalRouterNetContextMark)
        {
            // Only the mark changes; Flag holds the channel but not the mark, so it stays as it
            // was.
            LogUtilServer.All.Info(Flag + "ForceResetLocalRouterNetContextMark.  "
                + LocalRouterNetContextMark + " -> " + newLocalRouterNetContextMark);
            m_localRouterNetContextMark = newLocalRouterNetContextMark;
        }

        public bool BelongsLocalRouter(NetMessage netMessage)
        {
            // A message with no appointed target is treated as local; otherwise both the channel
            // and the mark must match this router.
            if (!netMessage.HasAppointTarget)
            {
                return true;
            }

            return netMessage.TargetNetChannel == LocalRouterNetChannel
                && netMessage.TargetNetContextMark == LocalRouterNetContextMark;
        }

        /// <summary>
        /// Hook for subclasses to write route fields into a message; it does nothing by default.
        /// </summary>
        protected virtual void OnSetRoute(NetMessage netMessage)
        {
        }
        public void SetRoute(NetMessage netMessage)
        {
            OnSetRoute(netMessage);
        }

        public void Transmit(NetMessage netMessage)
        {
            // Forwarding needs both ends of the route, so a message missing either one throws
            // instead of being dropped.
            if (!netMessage.HasAppointSource
                || !netMessage.HasAppointTarget)
            {
                throw new Exception(Flag + "Route info broken.  " + netMessage.ToStringDetail());
            }

            NetChannel nextTransferNetChannel;
            long nextTransferNetContextMark;
            if (!GetNextTransferInfo(
                netMessage.TargetNetChannel,
                netMessage.TargetNetContextMark,
                out nextTransferNetChannel,
                out nextTransferNetContextMark))
            {
                throw new Exception(Flag + "Route next transfer invalid. broken.  targetNetChannel = " + netMessage.TargetNetChannel
                    + " targetNetContextMark = " + netMessage.TargetNetContextMark);
            }

            OnDeliverForTransmit(netMessage, nextTransferNetChannel, nextTransferNetContextMark);

            // The setting is checked first, so the ToString text is built only when DeepDebug is
            // on.
            if (LogUtilServer.LogLevelSetting == LogLevel.DeepDebug)
            {
                LogUtilServer.All.DeepDebug(Flag + "NetContextRouter Transmit.  " + netMessage.ToString());
            }
        }

        #region  post msg

        /// <summary>
        /// param is used only when no fixed list is set, where it becomes the third argument of
        /// OnGetTargetNetContextMark.
        /// </summary>
        public NetMessage Post(NetChannel targetNetChannel , long param ,  object msg)
        {
            long targetNetContextMark;
            // With a fixed list, a target channel missing from it throws rather than falling back
            // to OnGetTargetNetContextMark.
            if (SelfFixedPostRouterList != null)
            {
                RouterUnit unit = SelfFixedPostRouterList.units.Find(p => p.netChannel == targetNetChannel);
                if (unit == null)
                {
                    throw new Exception(Flag + "SelfFixedPostRouterList don't have.  targetNetChannel = " + targetNetChannel);
                }

                targetNetContextMark = unit.netContextMark;
            }
            else
            {
                targetNetContextMark = GetTargetNetContextMark(LocalRouterNetChannel, targetNetChannel, param);
            }

            // An IntInvalid mark from either source throws here, with param included in the
            // message.
            if (targetNetContextMark == ConstantUtil.IntInvalid)
            {
                throw new Exception(Flag + "Route target finiallyMark invalid. broken.  targetNetChannel = " 
                    + targetNetChannel + " param = " + param);
            }

            return PostDirectly(targetNetChannel, targetNetContextMark, msg);
        }

        /// <summary>
        /// Sends with a mark the caller supplies. An IntInvalid mark throws, but a missing next hop
        /// is only logged and returns null, so callers must handle null.
        /// </summary>
        public NetMessage PostDirectly(NetChannel targetNetChannel, long targetNetContextMark, object msg)
        {
            long finiallyMark = targetNetContextMark;
            if (finiallyMark == ConstantUtil.IntInvalid)
            {
                throw new Exception(Flag + "Route target finiallyMark invalid. broken.  targetNetChannel = "
                    + targetNetChannel + " targetNetContextMark = " + targetNetContextMark);
            }

            NetChannel nextTransferNetChannel;
            long nextTransferNetContextMark;
            if (!GetNextTransferInfo(
                targetNetChannel,
                finiallyMark,
                out nextTransferNetChannel,
                out nextTransferNetContextMark))
            {
                LogUtilServer.All.Error(Flag + "Route next transfer invalid. broken.  targetNetChannel = " + targetNetChannel
                    + " finiallyMark = " + finiallyMark + " " + CommonUtil.GetObjectPropertyValueToString(msg));
                return null;
            }

            NetMessage netMessage = OnDeliverForPost(targetNetChannel, finiallyMark, msg, nextTransferNetChannel, nextTransferNetContextMark);


            // Checks and logs at DeepDebug level.
            if (LogUtilServer.LogLevelSetting == LogLevel.DeepDebug)
            {
                LogUtilServer.All.DeepDebug(Flag + "NetContextRouter Post msg. ");
            }

            return netMessage;
        }

        /// <summary>
        /// Throws when no fixed list is set or the channel is not in it; unlike Post, it never
        /// falls back to OnGetTargetNetContextMark.
        /// </summary>
        protected long GetTargetNetContextMarkByFixedPostRouterList(NetChannel targetNetChannel)
        {
            if (SelfFixedPostRouterList != null)
            {
                RouterUnit unit = SelfFixedPostRouterList.units.Find(p => p.netChannel == targetNetChannel);
                if (unit == null)
                {
                    throw new Exception(Flag + "SelfFixedPostRouterList don't have. targetNetChannel = " + targetNetChannel);
                }

                return unit.netContextMark;
            }
            else
            {
                throw new Exception(Flag + "SelfFixedPostRouterList uninit. targetNetChannel = " + targetNetChannel);
            }
        }
        #endregion


        #region  check next route transfer myself

        protected long GetTargetNetContextMark(NetChannel self, NetChannel target, long param)
        {
            return OnGetTargetNetContextMark( self, target, param);
        }

        protected bool GetNextTransferInfo(NetChannel targetNetChannel , long targetNetContextMark ,
            out NetChannel nextTransferNetChannel,out long nextTransferNetContextMark)
        {
            return OnGetNextTransferInfo(targetNetChannel, targetNetContextMark, out nextTransferNetChannel, out nextTransferNetContextMark);
        }

        /// <summary>
        /// By default routing is direct: the next hop is the target itself and the lookup never
        /// fails. Subclasses override it to relay through other nodes.
        /// </summary>
        protected virtual bool OnGetNextTransferInfo(NetChannel targetNetChannel, long targetNetContextMark, 
            out NetChannel nextTransferNetChannel, out long nextTransferNetContextMark)
        {
            nextTransferNetChannel = targetNetChannel;
            nextTransferNetContextMark = targetNetContextMark;
            return true;
        }
        #endregion


        /// <summary>
        /// Builds the route table as seen from netChannel. It asks OnGetTargetNetContextMark about
        /// every NetChannel value and skips those that return IntInvalid. The result is a
        /// RouterList, the type that SetSelfFixedPostRouterList takes.
        /// </summary>
        public RouterList GenerateRouterListForNetChannel(NetChannel netChannel, long param)
        {
            RouterList ret = new RouterList();
            foreach (NetChannel target in Enum.GetValues(typeof(NetChannel)))
            {
                long contextMark = OnGetTargetNetContextMark(netChannel, target, param);
                if (contextMark == ConstantUtil.IntInvalid)
                {
                    continue;
                }

                RouterUnit unit = new RouterUnit();
                unit.netChannel = target;
                unit.netContextMark = contextMark;

                ret.units.Add(unit);
            }

            return ret;
        }

        public void SetSelfFixedPostRouterList(RouterList routerList)
        {
            // Passing null sends Post back to looking up each target through
            // OnGetTargetNetContextMark.
            m_selfFixedPostRouterList = routerList;
        }
    }

}
