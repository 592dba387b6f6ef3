/*
 * Owns the live contexts, keyed by mark, and a list of contexts waiting to be dropped. Bind
 * decides whether a newly authenticated socket gets its new context or, on reconnect, the existing
 * Authed context with the same mark. It then binds the socket and queues a serial-number sync or
 * validate message. Three checks work in sequence: CheckSocketInfoDisconnect stamps disconnects,
 * CheckNeedRemoveNetContext moves contexts whose socket stayed gone for 60 seconds into the wait
 * list, and CheckRemoveNetContext drops them after a further second.
 */
using System;
using System.Collections.Generic;
using ServerCommon;
using NetMessageCommon;
namespace ServerCommon
{
	public class NetContextManager
	{
		Dictionary<string, NetContext> m_netContextMap = new Dictionary<string, NetContext>();
		public List<NetContext> m_waitRemoveNetContextList = new List<NetContext>();

		public Dictionary<string, NetContext> NetContextMap
		{
			get
			{
				return m_netContextMap;
			}
		}

		public List<NetContext> WaitRemoveNetContextList
		{
			get
			{
				return m_waitRemoveNetContextList;
			}
		}

		public void AddNetContext(NetContext netContext)
		{
			if (netContext.GetNetContextMark().Contains(NetContext.FORCE_MARK_PREFIX))
			{
				LogUtilServer.All.Error("Very serious error. Want to Add an NetContext with a invalid Mark. " + netContext.Flag);
			}
			// Dictionary.Add throws ArgumentException if the mark is already present, so Bind
			// removes an existing entry before adding.
			m_netContextMap.Add(netContext.GetNetContextMark(), netContext);
			LogUtilServer.All.Info("NetContextManager.AddNetContext " + netContext.GetNetContextMark());
		}

		public NetContext GetNetContext(string netContextMark)
		{
			if (!m_netContextMap.ContainsKey(netContextMark))
			{
				return null;
			}
			return m_netContextMap[netContextMark];
		}

		public void Clear()
		{
			m_netContextMap.Clear();
		}

		/// <summary>
		/// Returns false when the new context is rejected. On success, bindNetContext is the
		/// context the socket ends up bound to.
		/// </summary>
		public bool Bind(NetContext netContext, SocketInfo socketInfo, bool isServer, bool isReconnect, out NetContext bindNetContext)
		{
			bindNetContext = null;

			NetContext oldNetContext;
			if (!m_netContextMap.TryGetValue(netContext.GetNetContextMark(), out oldNetContext))
			{
				// Client !isReconnect
				if (isReconnect)
				{
					// A reconnect needs an existing context to resume. Without one, the new
					// context is discarded.
					WantToRemoveNetContext(netContext, "isReconnect = true, but without old NetContext. " + netContext.Flag);
					return false;
				}
				AddNetContext(netContext);
				bindNetContext = netContext;
			}
			else
			{
				// oldNetContext != null
				if (oldNetContext == netContext)
				{
					// do nothing;
					bindNetContext = netContext;
					LogUtilServer.All.Info("NetContextManager. Want to Bind, but netContext has bind yet. Didn't bind again." + netContext.Flag);
					return true;
				}
				// oldNetContext != newNetContext
				if (!isReconnect)
				{
					switch (oldNetContext.NetContextStatus)
					{
					case NetContextStatus.New:
					case NetContextStatus.WaitAuthing:
					case NetContextStatus.WaitRemove:
						LogUtilServer.All.Error("NetContextManager. Old NetContext not in Authed. isReconnect = false Old = [" + oldNetContext.Flag + "] New = [" + netContext.Flag + "]");
						// The new context is marked for removal without WantToRemoveNetContext,
						// because that method would remove the map entry of the old context, which
						// shares the same mark.
						WaitRemoveNetContextList.Add(netContext);
						netContext.WantToRemove("isReconnect = false, and has old NetContext. but NetContextStatus != Authed");
						return false;
					case NetContextStatus.Authed:
						// The old Authed context is replaced: it leaves the map here and its
						// socket is unbound below.
						WantToRemoveNetContext(oldNetContext, "Replace with new NetContext " + netContext.Flag);
						AddNetContext(netContext);
						bindNetContext = netContext;
						break;
					default:
						break;
					}
				}
				else
				{
					// isReconnect
					switch (oldNetContext.NetContextStatus)
					{
					case NetContextStatus.New:
					case NetContextStatus.WaitAuthing:
					case NetContextStatus.WaitRemove:
						LogUtilServer.All.Error("NetContextManager. Old NetContext not in Authed. isReconnect = true Old = [" + oldNetContext.Flag + "] New = [" + netContext.Flag + "]");
						WaitRemoveNetContextList.Add(netContext);
						netContext.WantToRemove("isReconnect = true, and has old NetContext. but NetContextStatus != Authed");
						return false;
					case NetContextStatus.Authed:
						oldNetContext.SocketInfo.UnBindNetContext(true);
						// This removes the map entry under the shared mark, which belongs to the
						// old context, and marks the new context for removal. The old context is
						// then added back and keeps its serial numbers and queues.
						WantToRemoveNetContext(netContext, "NetContextManager. isReconnect = true. use old NetContext. Old = [" + oldNetContext.Flag + "] New = [" + netContext.Flag + "]");
						bindNetContext = oldNetContext;
						AddNetContext(bindNetContext);
						break;
					default:
						break;
					}
				}
			}
			// In the replace case this releases the old context's socket. In the reconnect case
			// that socket was already unbound above.
			if (oldNetContext != null && bindNetContext != oldNetContext)
			{
				// let oldNetContext be wait disconnnected.
				SocketInfo si = oldNetContext.SocketInfo;
				si.UnBindNetContext(false);
			}
			socketInfo.BindNetContext(bindNetContext, isServer, "NetContextManager.Bind()");

			if (isServer)
			{
				ServerAuthCompleted respMsg = new ServerAuthCompleted();
				// Reports the new context's guid even when the old context is the one that got
				// bound.
				respMsg.serverNetContextGuid = netContext.Guid.ToString();
				respMsg.result = true;
				respMsg.isReconnect = isReconnect;
				if (oldNetContext != null && bindNetContext == oldNetContext)
				{
					respMsg.oldClientNetContextGuid = oldNetContext.Guid.ToString();
				}
				bindNetContext.sendMessage(respMsg);
			}

			// Build SyncSerial or ValidateSerial Message.
			if (isReconnect)
			{
				ValidateLastSendSerialNumber msg = new ValidateLastSendSerialNumber();
				msg.sendNetContextGuid = bindNetContext.Guid.ToString();
				msg.lastSendSerialNumber = bindNetContext.LastSendSerialNumber;
				msg.lastSendMessageType = bindNetContext.LastSendMessageType;
				bindNetContext.sendMessage(msg); // Send ValidateLastSendSerialNumber
			}
			else
			{
				SyncLastSendSerialNumber msg = new SyncLastSendSerialNumber();
				msg.sendNetContextGuid = bindNetContext.Guid.ToString();
				msg.lastSendSerialNumber = bindNetContext.LastSendSerialNumber;
				msg.lastSendMessageType = bindNetContext.LastSendMessageType;
				bindNetContext.sendMessage(msg); // Send SyncLastSendSerialNumber
			}

			return true;
		}

		public void WantToRemoveNetContext(NetContext netContext, string reason)
		{
			WaitRemoveNetContextList.Add(netContext);
			NetContextMap.Remove(netContext.GetNetContextMark());
			netContext.WantToRemove(reason);
		}

		public void CheckSocketInfoDisconnect()
		{
			foreach (var kv in NetContextMap)
			{
				NetContext netContext = kv.Value;
				netContext.CheckSocketInfoDisconnect();
			}
		}

		/// <summary>
		/// Skips contexts already in WaitRemove. A context whose socket has been disconnected for
		/// at least NetContextSocketInfoDisconnectTimeOutLimit seconds is marked first. After the
		/// loop it moves into the wait list and out of the map, since the dictionary cannot change
		/// while it is being enumerated. The second WantToRemove call overwrites the reason and
		/// restarts the removal timer.
		/// </summary>
		public List<NetContext> CheckNeedRemoveNetContext(DateTime now)
		{
			List<NetContext> needRemoveList = new List<NetContext>();

			foreach (var kv in NetContextMap)
			{
				NetContext netContext = kv.Value;
				SocketInfo si = netContext.SocketInfo;
				if (netContext.NetContextStatus == NetContextStatus.WaitRemove)
				{
					continue;
				}
				if (netContext.IsSocketInfoDisconnected())
				{
					if (netContext.IsSocketInfoDisconnectTimeOut(now, SocketConstant.NetContextSocketInfoDisconnectTimeOutLimit))
					{
						netContext.WantToRemove("NetContextManager. IsSocketInfoDisconnectTimeOut. " + netContext.Flag);
						needRemoveList.Add(netContext);
					}
				}
			}
					
			foreach (NetContext netContext in needRemoveList)
			{
				WantToRemoveNetContext(netContext, "NetContextManager. IsSocketInfoDisconnectTimeOut" + netContext.Flag);	
			}
			return needRemoveList;
		}

		/// <summary>
		/// Drops contexts that have been in WaitRemove for at least NetContextRemoveTimeOutLimit,
		/// which is 1 second. Removal happens after the loop because the list cannot change while
		/// it is being enumerated. An entry that is not in WaitRemove is logged and kept.
		/// </summary>
		public void CheckRemoveNetContext(DateTime now)
		{
			List<NetContext> needRemoveList = new List<NetContext>();
			foreach (NetContext netContext in WaitRemoveNetContextList)
			{
				if (netContext.NetContextStatus == NetContextStatus.WaitRemove)
				{
					if (netContext.IsWantToRemoveTimeOut(now, SocketConstant.NetContextRemoveTimeOutLimit))
					{
						needRemoveList.Add(netContext);
					}
				}
				else
				{
					LogUtilServer.All.Error("Very serious error. CheckRemoveNetContext " + netContext.Flag);
				}
			}
			foreach (NetContext netContext in needRemoveList)
			{
				WaitRemoveNetContextList.Remove(netContext);
				LogUtilServer.All.Info("NetContextManager. RemoveNetContext. " + netContext.Flag);
			}
		}
	}
}
