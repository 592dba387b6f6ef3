/*
 * Shared timing limits and message-id range tests for the socket layer.
 */
using NetMessageCommon;

namespace ServerCommon
{
	public class SocketConstant
	{

		public static SocketModuleType SocketModuleType = SocketModuleType.AsyncEvent;

		public static double HeartBeatIntervalTime = 30.0d;

		public static int OccupiedIntervalTime = 10;

		public static double HeartBeatLimitPeriod = 3.0d;

		public static double DelayWarningTime = 2d;

		public static double HeartBeatFeedbackTimeOut = 5d;

		/// <summary>
		/// The cast truncates the heartbeat interval before doubling, so 30.0 becomes 30 and the
		/// limit is 60 seconds. It is computed once at type initialization, so later changes to
		/// HeartBeatIntervalTime do not affect it.
		/// </summary>
		public static double NetContextSocketInfoDisconnectTimeOutLimit = (int)HeartBeatIntervalTime * 2;

		public static double NetContextRemoveTimeOutLimit = 1d;

		public static int NetContextTempCachedSendMessageMaxSize = 100;

		/// <summary>
		/// The range 9000 to 9999 is inclusive. NetContext treats these ids as base messages that
		/// are exempt from serial numbering.
		/// </summary>
		public static bool IS_NET_BASE_MESSAGE_BASE(MessageType messageType)
		{
			int messageId = (int)messageType;
			return 9000 <= messageId && messageId <= 9999;
		}

		/// <summary>
		/// The range 1 to 499 is inclusive. NetContext keeps these messages for resending while
		/// caching is on.
		/// </summary>
		public static bool IS_CG_MESSAGE_BASE_GAME(MessageType messageType)
		{
			int messageId = (int)messageType;
			return 1 <= messageId && messageId <= 499;
		}
	}
}
