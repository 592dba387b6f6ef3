/*
 * Tracks one logical connection that can outlive its socket. It queues outgoing messages, numbers
 * them, checks that incoming numbers arrive in order, and records its lifecycle status and the
 * times that removal timeouts measure from. An outgoing payload goes from sendMessage through
 * sendNetMessage into WaitSendMessage, and then RecordSendNetMessage gives it a serial number and
 * copies it into the temporary cache and, while caching is on, the resend cache. Incoming messages
 * are accepted in order by SetLastReceivedSerialNumber. Subclasses supply the mark that keys the
 * context in NetContextManager and decide which messages count as authentication messages.
 */
using System;
using System.Collections.Generic;
using NetMessageCommon;
using ServerCommon;
using ClientServerCommon;
namespace ServerCommon
{
	public abstract class NetContext
	{
		public abstract void OnInit();
		public abstract string OnGetNetContextMark();
		public abstract bool OnIsAuthNetMessage(NetMessage msg);
		public abstract void OnBeforeCheckNetContextWaitSendMessage();

		public NetContextStatus NetContextStatus
		{
			get
			{
				return m_netContextStatus;
			}
		}

		public	Guid Guid
		{
			get
			{
				return guid;
			}
		}

		public DateTime CreateTimeStamp
		{
			get
			{
				return m_createTimeStamp;
			}
		}

		public DateTime SocketInfoDisconnectStartTime
		{
			get
			{
				return m_socketInfoDisconnectStartTime;
			}
		}

		public DateTime WaitRemoveStartTime
		{
			get
			{
				return m_waitRemoveStartTime;
			}
		}

		public string WaitRemoveReason
		{
			get
			{
				return m_waitRemoveReason;
			}
		}

		public SocketInfo SocketInfo
		{
			get
			{
				return m_socketInfo;
			}
		}
		public	static readonly	string NET_CONTEXT_MARK_ONLY_ONE = "OnlyOne";
		public static readonly string FORCE_MARK_PREFIX = "ForceMark:";

		public string Flag
		{
			get
			{
				// Built again on each access. It calls OnGetNetContextMark directly rather than
				// the cached GetNetContextMark, so a forced mark does not appear here.
				string ret = "[NetContext: " + Guid.ToString() + " ";
				if (this.SocketInfo != null)
				{
					ret += this.SocketInfo.NetChannel + " ";
				}
				else
				{
					ret = ret + "unkown_channel ";
				}
				ret += this.OnGetNetContextMark() + " ";
				ret += this.NetContextStatus + " ";
				if (this.SocketInfo != null)
				{
					ret += this.SocketInfo.flag;
				}
				else
				{
					ret += " SocketInfo=null";
				}
				ret += "]";
				return ret;
			}
		}
			
		List<NetMessage> m_waitSendMessage = new List<NetMessage>();
		public List<NetMessage> WaitSendMessage
		{
			get
			{
				return m_waitSendMessage;
			}
		}

		public bool IsCacheSendMessage
		{
			get
			{
				return m_isCacheSendMessage;
			}
		}

		public List<NetMessage> CachedSendMessage
		{
			get
			{
				return m_cachedSendMessage;
			}
		}

		public List<NetMessage> PriorSendMessageBeforeSendFailMessage
		{
			get
			{
				return m_priorSendMessageBeforeSendFailMessage;
			}
		}



		public CycleList<NetMessage> TempCachedSendMessage
		{
			get
			{
				return m_tempCachedSendMessage;
			}
		}

		/// <summary>
		/// Moves from New to WaitAuthing to Authed through the SetInAuthing methods. WantToRemove
		/// sets WaitRemove, and those two setters refuse to leave it.
		/// </summary>
		private NetContextStatus m_netContextStatus = ServerCommon.NetContextStatus.New;
		private Guid guid = Guid.NewGuid();
		DateTime m_createTimeStamp = TimeUtil.NowDateTime();
		/// <summary>
		/// MaxValue means no disconnect has been stamped. CheckSocketInfoDisconnect replaces it
		/// with the time it first sees a disconnect, and SetSocketInfo puts MaxValue back.
		/// </summary>
		DateTime m_socketInfoDisconnectStartTime = DateTime.MaxValue;
		DateTime m_waitRemoveStartTime;
		string m_waitRemoveReason;
		SocketInfo m_socketInfo;
		bool m_isCacheSendMessage = false;
		List<NetMessage> m_cachedSendMessage = new List<NetMessage>();
		List<NetMessage> m_priorSendMessageBeforeSendFailMessage = new List<NetMessage>();
		CycleList<NetMessage> m_tempCachedSendMessage = new CycleList<NetMessage>();

		public NetContext()
		{
			// The temporary send cache is sized from
			// SocketConstant.NetContextTempCachedSendMessageMaxSize, which is 100.
			TempCachedSendMessage.Init(SocketConstant.NetContextTempCachedSendMessageMaxSize);
		}

		/// <summary>
		/// IntInvalid means nothing has been sent yet. IncreaseSendSerialNumber turns it into 0
		/// before the first increment.
		/// </summary>
		int m_lastSendSerialNumber = ConstantUtil.IntInvalid;
		MessageType m_lastSendMessageType = MessageType.UNDEFINE;
		public void RecordSendNetMessage(NetMessage netMsg)
		{
			// Messages with ids 9000 to 9999 skip numbering and both caches entirely.
			if (SocketConstant.IS_NET_BASE_MESSAGE_BASE(netMsg.MessageId))
			{
				return;
			}

			IncreaseSendSerialNumber(netMsg);

			// Record temp cached send message
			TempCachedSendMessage.Add(netMsg);


			// 缓存cg开头的消息，用来在和后台失去连接时，拿出来重发后台
			m_lastSendMessageType = netMsg.MessageId;
			// Only ids 1 to 499 are kept here, and only while TurnOnCacheSendMessage is in effect.
			// ClearCacheSendMessage empties this list.
			if (IsCacheSendMessage && SocketConstant.IS_CG_MESSAGE_BASE_GAME(netMsg.MessageId))
			{
				CachedSendMessage.Add(netMsg);
			}
		}

		public void IncreaseSendSerialNumber(NetMessage netMsg)
		{
			// On the first send the counter goes from IntInvalid to 0, so the pre-increment below
			// gives the first message serial 1, the next one 2, and so on.
			if (LastSendSerialNumber == ConstantUtil.IntInvalid)
			{
				m_lastSendSerialNumber = 0;
				netMsg.SerialNumber = LastSendSerialNumber;
			}
			if (LogUtilServer.LogLevelSetting == LogLevel.DeepDebug)
			{
				LogUtilServer.All.DeepDebug("NetContext.IncreaseSendSerialNumber. [Send] " + Flag + " " + (m_lastSendSerialNumber + 1) + " netMsg = " + netMsg.ToString());
			}
			netMsg.SerialNumber = ++m_lastSendSerialNumber;
		}

		public int LastSendSerialNumber
		{
			get
			{
				return m_lastSendSerialNumber;
			}
		}

		public MessageType LastSendMessageType
		{
			get
			{
				return m_lastSendMessageType;
			}
		}

		// 对端传递过来的最后一次重连之前的发送消息号
		string m_netContextGuidOfLastReceiveSerailNumber;



		public string NetContextGuidOfLastReceiveSerailNumber
		{
			get
			{
				return m_netContextGuidOfLastReceiveSerailNumber;
			}
		}

		/// <summary>
		/// IntInvalid until the first numbered message arrives. The receive check then adopts
		/// whatever serial that message carries.
		/// </summary>
		int m_lastReceiveSerialNumber = ConstantUtil.IntInvalid;
		public int _DebugAbortMsgLastReceiveSerialNumber = 10;
		public int _DebugAbortMsgLastReceiveSerialNumberStep = 10;
		MessageType m_lastReceiveMessageType = MessageType.UNDEFINE;
	
		public int LastReceiveSerialNumber
		{
			get
			{
				return m_lastReceiveSerialNumber;
			}
		}

		public MessageType LastReceiveMessageType
		{
			get
			{
				return m_lastReceiveMessageType;
			}
		}

		/// <summary>
		/// Overwrites all three values without checks, including with IntInvalid, in which case the
		/// next numbered message is adopted as a fresh start.
		/// </summary>
		public void SetLastReceivedSerialNumber(int lastReceivedSerialNumber, MessageType lastReceiveMessageType, string netContextGuid)
		{
			m_netContextGuidOfLastReceiveSerailNumber = netContextGuid;
			m_lastReceiveSerialNumber = lastReceivedSerialNumber;
			m_lastReceiveMessageType = lastReceiveMessageType;
		}
		/// <summary>
		/// Returns true when the message may be processed: base messages always, the first numbered
		/// message whatever its serial, and after that only the serial exactly one above the last.
		/// Example: with last 5, serial 6 is accepted and stored, while 5 (a duplicate) or 7 (a
		/// gap) returns false and leaves the state unchanged.
		/// </summary>
		public bool SetLastReceivedSerialNumber(NetMessage netMsg)
		{
			if (SocketConstant.IS_NET_BASE_MESSAGE_BASE(netMsg.MessageId))
			{
				// 基础消息直接通过
				return true;
			}

			int lastReceivedSerialNumber = netMsg.SerialNumber;
			// This branch stores the serial but leaves LastReceiveMessageType as it was.
			if (LastReceiveSerialNumber == ConstantUtil.IntInvalid)
			{
				// not init yet
				int oldLastReceiveSerialNumber = m_lastReceiveSerialNumber;
				m_lastReceiveSerialNumber = lastReceivedSerialNumber;
				LogUtilServer.All.DeepDebug("NetContext.SetLastReceivedSerialNumber. (first) [Receive] " + Flag + " old:" + oldLastReceiveSerialNumber + " now:" + LastReceiveSerialNumber);
				return true;
			}
			if (LastReceiveSerialNumber + 1 == lastReceivedSerialNumber)
			{
				// The right serial number !
				int oldLastReceiveSerialNumber = m_lastReceiveSerialNumber;
				m_lastReceiveSerialNumber = lastReceivedSerialNumber;
				m_lastReceiveMessageType = netMsg.MessageId;
				LogUtilServer.All.DeepDebug("NetContext.SetLastReceivedSerialNumber. [Receive] " + Flag + " old:" + oldLastReceiveSerialNumber + " now:" + LastReceiveSerialNumber);
				return true;
			}
			return false;
		}

		RequestRepairSendMessage m_requestRepairSendMessage;
		public RequestRepairSendMessage RequestRepairSendMessage
		{
			get
			{
				return m_requestRepairSendMessage;
			}
		}

		/// <summary>
		/// Keeps the first pending request. Later calls are ignored until
		/// ClearRequestRepairSendMessage sets it back to null.
		/// </summary>
		public void SetNeedRequestRepairSendMessage(RequestRepairSendMessage msg)
		{
			if (m_requestRepairSendMessage == null)
			{
				m_requestRepairSendMessage = msg;
			}
		}

		public void ClearRequestRepairSendMessage()
		{
			m_requestRepairSendMessage = null;
		}

		RequestRepairSendMessage m_responseRequestRepairSendMessage;
		public RequestRepairSendMessage ResponseRequestRepairSendMessage
		{
			get
			{
				return m_responseRequestRepairSendMessage;
			}
		}

		/// <summary>
		/// Uses the same first-wins rule as the request above, reset by
		/// ClearResponseRequestRepairSendMessage.
		/// </summary>
		public void SetNeedResponseRequestRepairSendMessage(RequestRepairSendMessage msg)
		{
			if (m_responseRequestRepairSendMessage == null)
			{
				m_responseRequestRepairSendMessage = msg;
			}
		}

		public void ClearResponseRequestRepairSendMessage()
		{
			m_responseRequestRepairSendMessage = null;
		}

		public bool IsSocketInfoDisconnected()
		{
			// A missing socket counts as disconnected, as do the Closed and Failed states.
			if (this.SocketInfo == null || this.SocketInfo.SocketInfoStatus == SocketInfoStatus.Closed || this.SocketInfo.SocketInfoStatus == SocketInfoStatus.Failed)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Runs the same test as IsSocketInfoDisconnected, but also stamps the disconnect start
		/// time the first time it sees a disconnect. Repeated checks therefore keep the earliest
		/// time, which the timeout measures from.
		/// </summary>
		public bool CheckSocketInfoDisconnect()
		{
			if (this.SocketInfo == null || this.SocketInfo.SocketInfoStatus == SocketInfoStatus.Closed || this.SocketInfo.SocketInfoStatus == SocketInfoStatus.Failed)
			{
				if (SocketInfoDisconnectStartTime.CompareTo(DateTime.MaxValue) == 0)
				{
					m_socketInfoDisconnectStartTime = TimeUtil.NowDateTime();
				}
				return true;
			}
			return false;
		}

		public bool IsSocketInfoDisconnectTimeOut(DateTime now, double timeoutLimit)
		{
			// True once at least timeoutLimit seconds have passed since the stamped disconnect
			// start.
			return TimeUtil.TimeSpanInSecond(SocketInfoDisconnectStartTime, now) >= timeoutLimit;
		}
			
		List<NetMessage> m_sendInAuthingNetMessageList = new List<NetMessage>();

		public List<NetMessage> SendInAuthingNetMessageList
		{
			get
			{
				return m_sendInAuthingNetMessageList;
			}
			set
			{
				m_sendInAuthingNetMessageList = value;
			}
		}
		bool m_isServer;
		public bool IsServer
		{
			get
			{
				return m_isServer;
			}
		}

		public void SetIsServer(bool isServer)
		{
			m_isServer = isServer;
		}

		/// <summary>
		/// Does nothing once the context is in WaitRemove. Otherwise it also restarts
		/// CreateTimeStamp, so that time then counts from the start of authentication.
		/// </summary>
		public void SetInAuthingStart()
		{
			if (ServerCommon.NetContextStatus.WaitRemove == this.NetContextStatus)
			{
				LogUtilServer.All.Error("NetContext. Can't SetInAuthingStart for NetContext. because it's in WaitRemove. " + Flag);
				return;
			}
			m_netContextStatus = ServerCommon.NetContextStatus.WaitAuthing;
			m_createTimeStamp = TimeUtil.NowDateTime();
		}

		public void SetInAuthingCompleted()
		{
			if (ServerCommon.NetContextStatus.WaitRemove == this.NetContextStatus)
			{
				LogUtilServer.All.Error("NetContext. Can't SetInAuthingCompleted for NetContext. because it's in WaitRemove. " + Flag);
				return;
			}
			m_netContextStatus = ServerCommon.NetContextStatus.Authed;
		}

		/// <summary>
		/// Has no status guard, so it can move a context into WaitRemove from any state. It also
		/// restarts the removal timer that IsWantToRemoveTimeOut checks.
		/// </summary>
		public void WantToRemove(string reason)
		{
			LogUtilServer.All.Info("NetContext.WantToRemove. " + Flag + " reason = " + reason);
			m_netContextStatus = ServerCommon.NetContextStatus.WaitRemove;
			m_waitRemoveReason = reason;
			m_waitRemoveStartTime = TimeUtil.NowDateTime();
		}

		public bool IsWantToRemoveTimeOut(DateTime now, double timeoutLimit)
		{
			return TimeUtil.TimeSpanInSecond(WaitRemoveStartTime, now) >= timeoutLimit;
		}

		/// <summary>
		/// Wraps a payload in a NetMessage whose type comes from the socket's message registry, so
		/// SocketInfo must be set.
		/// </summary>
		public void sendMessage(object msg, bool priorBeforeSendFailedMessage = false)
		{
			MessageType msgType = GetMessageType(msg);
			NetMessage netMsg = new NetMessage(msgType, msg, 0);
			sendNetMessage(netMsg, priorBeforeSendFailedMessage);
		}

		/// <summary>
		/// Queues the message first and optionally also lists it in
		/// PriorSendMessageBeforeSendFailMessage. Only then does RecordSendNetMessage number and
		/// cache it.
		/// </summary>
		public void sendNetMessage(NetMessage netMessage, bool priorBeforeSendFailedMessage)
		{
			netMessage.SetLoadTestLogicSendTime(TimeUtil.NowDateTime());
			if (LogUtilServer.LogLevelSetting ==  LogLevel.DeepDebug)
			{
				LogUtilServer.All.DeepDebug("NetContext. WaitSendMessage.Add. " + netMessage.ToString());
			}
			WaitSendMessage.Add(netMessage);

			if (priorBeforeSendFailedMessage)
			{
				m_priorSendMessageBeforeSendFailMessage.Add(netMessage);
			}

			RecordSendNetMessage(netMessage);
		}

		/// <summary>
		/// Wraps the payload the same way as sendMessage, but the message is neither queued nor
		/// numbered.
		/// </summary>
		public NetMessage ConvertProtobuffMsgToNetMessage(object msg)
		{
			MessageType msgType = GetMessageType(msg);
			NetMessage netMsg = new NetMessage(msgType, msg, 0);
			return netMsg;
		}

		/// <summary>
		/// Appends the given messages as they are, without RecordSendNetMessage, so they get no new
		/// serial numbers and are not cached again.
		/// </summary>
		public void sendCachedMessage(List<NetMessage> netMessageList)
		{
			WaitSendMessage.AddRange(netMessageList);
		}

		public override string ToString()
		{
			return Flag;
		}

		public void TurnOnCacheSendMessage()
		{
			m_isCacheSendMessage = true;
		}

		public void TurnOffCacheSendMessage()
		{
			m_isCacheSendMessage = false;
		}


		public void ClearCacheSendMessage()
		{
			LogUtilServer.All.Debug("NetContext. ClearCacheSendMessage. " + Flag);
			foreach (NetMessage netMsg in CachedSendMessage)
			{
				LogUtilServer.All.DeepDebug("NetContext. CLEAR MSG in Cache Send. " + netMsg.ToString());
			}
			CachedSendMessage.Clear();
		}

		public void ClearWaitSendMessage()
		{
			LogUtilServer.All.Debug("NetContext. ClearWaitSendMessage. " + Flag);
			foreach (NetMessage netMsg in WaitSendMessage)
			{
				if (LogUtilServer.LogLevelSetting == LogLevel.DeepDebug)
				{
					LogUtilServer.All.DeepDebug("CLEAR MSG in Wait Send. " + netMsg.ToString());
				}
			}
			WaitSendMessage.Clear();
		}

		/// <summary>
		/// Removes messages generated strictly before timeStamp. A message generated at exactly
		/// timeStamp is kept.
		/// </summary>
		public void ClearWaitSendMessageBeforeTimeStamp(DateTime timeStamp)
		{
			LogUtilServer.All.Debug("NetContext. ClearWaitSendMessageBeforeTimeStamp. timeStamp = " + timeStamp + Flag);
			foreach (NetMessage netMsg in WaitSendMessage)
			{
				if (timeStamp.CompareTo(netMsg.GenerateTime) > 0)
				{
					if (LogUtilServer.LogLevelSetting == LogLevel.DeepDebug)
					{
						LogUtilServer.All.DeepDebug("CLEAR MSG in Wait Send. " + netMsg.ToString());
					}
				}
			}
			WaitSendMessage.RemoveAll(p=>(timeStamp.CompareTo(p.GenerateTime) > 0));
		}

		public MessageType GetMessageType(object msg)
		{
			// Throws NullReferenceException if no SocketInfo is set.
			MessageType msgType = this.SocketInfo.MessageRegisterSender.getMessageType(msg);
			return msgType;
		}

		string m_mark;

		/// <summary>
		/// Caches the first non-null mark from OnGetNetContextMark. A null result is asked for
		/// again on the next call.
		/// </summary>
		public string GetNetContextMark()
		{
			if (m_mark == null)
			{
				m_mark = OnGetNetContextMark();
			}
			return m_mark;
		}

		public void ForceSetNetContextMark(string mark)
		{
			// The prefix lets NetContextManager.AddNetContext detect and log a forced mark.
			m_mark = FORCE_MARK_PREFIX + mark;
		}

		/// <summary>
		/// Replaces a forced or cached mark with the subclass value and throws if that value is
		/// null. It then tells the bound socket to reset its own cached mark.
		/// </summary>
		public void ResetNetContextMark()
		{
			m_mark = OnGetNetContextMark();
			if (m_mark == null)
			{
				throw new Exception("Reset Mark Failed.");
			}
			if (this.SocketInfo != null)
			{
				this.SocketInfo.ResetBindNetContextMarkCache();
			}
		}

		/// <summary>
		/// Passing null detaches the socket but keeps the disconnect stamp, so a timeout that is
		/// already running continues.
		/// </summary>
		public void SetSocketInfo(SocketInfo socketInfo)
		{
			m_socketInfo = socketInfo;
			if (socketInfo != null)
			{
				// After Set SocketInfo, Should Reset Disconnect Start Time.
				// !!! Be Careful !!!
				m_socketInfoDisconnectStartTime = DateTime.MaxValue;
			}
		}
	}
}
