/*
 * A client-side context that holds the server endpoint, the first authentication message, the
 * message types treated as authentication, and reconnect bookkeeping such as the failure count and
 * the retry interval. Its mark is the client mark when one is set and otherwise the shared OnlyOne
 * value, so connectors without a client mark all use one key in NetContextManager. The init and
 * pre-send hooks do nothing.
 */
using System;
using ServerCommon;
using System.Collections.Generic;
using NetMessageCommon;
namespace ServerCommon
{
	public class NetContextSocketConnector : NetContext
	{
		private static readonly double RECONNECT_INTERVAL_SECOND = 1.0;
		bool m_needAutoReconnect = false;
		int m_reconnectFailedCount = 0;
		List<MessageType> m_isAuthingMessageTypes = new List<MessageType>();
		string m_clientMark;
		string m_domain;
		string m_serverIP;
		int m_serverPort;
		object m_firstAuthMessage;

		public string Domain
		{
			get
			{
				return m_domain;
			}		
		}

		public string ServerIP
		{
			get
			{
				return m_serverIP;
			}
		}

		public int ServerPort
		{
			get
			{
				return m_serverPort;
			}
		}

		public bool NeedAutoReconnect
		{
			get
			{
				return m_needAutoReconnect;
			}	
		}

		public object FirstAuthMessage
		{
			get
			{
				return m_firstAuthMessage;
			}
		}

		public int ReconnectFailedCount
		{
			get
			{
				return m_reconnectFailedCount;
			}
		}

		/// <summary>
		/// MinValue until a caller sets LastConnectTime.
		/// </summary>
		DateTime m_lastConnectTime = DateTime.MinValue;
		/// <summary>
		/// Starts at RECONNECT_INTERVAL_SECOND, which is 1 second.
		/// </summary>
		double m_reconnectIntervalLimit = RECONNECT_INTERVAL_SECOND;

		public DateTime LastConnectTime
		{
			set
			{
				m_lastConnectTime = value;
			}

			get
			{
				return m_lastConnectTime;
			}
		}

		public double ReconnectIntervalLimit
		{
			get
			{
				return m_reconnectIntervalLimit;
			}
		}

		public override void OnInit()
		{
		}
		public override string OnGetNetContextMark()
		{
			if (m_clientMark == null)
			{
				return NET_CONTEXT_MARK_ONLY_ONE;
			}
			return m_clientMark;
		}

		/// <summary>
		/// True only for types registered through AddAuthingMessageType. Registering a type twice
		/// changes nothing.
		/// </summary>
		public override bool OnIsAuthNetMessage(ClientServerCommon.NetMessage msg)
		{
			if (m_isAuthingMessageTypes.Contains(msg.MessageId))
			{
				return true;
			}
			return false;
		}

		public override void OnBeforeCheckNetContextWaitSendMessage()
		{
		}

		public void SetClientMark(String clientMark)
		{
			m_clientMark = clientMark;
		}
		public void SetFirstAuthMessage(object firstNetMessage)
		{
			m_firstAuthMessage = firstNetMessage;
		}

		public void SetServerDomainAndPort(string domain, int port)
		{
			m_domain = domain;
			m_serverPort = port;
		}

		public void AddAuthingMessageType(MessageType messageType)
		{
			m_isAuthingMessageTypes.Add(messageType);
		}

		public void SetNeedAutoReconnect(bool needAutoReconnect)
		{
			m_needAutoReconnect = needAutoReconnect;
			LogUtilServer.All.Info(this.Flag + " NeedAutoReconnect = " + NeedAutoReconnect);
		}

		/// <summary>
		/// Counts failures until ResetReconnectFailedCount sets the count back to zero.
		/// </summary>
		public void IncreaseReconnectFailedCount()
		{
			m_reconnectFailedCount ++;
		}

		public void ResetReconnectFailedCount()
		{
			m_reconnectFailedCount = 0;
		}
	}
}
