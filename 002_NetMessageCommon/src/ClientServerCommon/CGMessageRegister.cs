using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.Profiling;

namespace ClientServerCommon
{
	/// <summary>
	/// Declared inside ClientServerCommon like GCMessageRegister, so the two game-connection
	/// registers share a namespace.
	/// </summary>
	public class CGMessageRegister: MessageRegister
	{
		/// <summary>
		/// Lists every message class under this prefix that the game connection links to a type.
		/// Each entry must name a matching class and type value.
		/// </summary>
		public override void Init()
		{
			Register<NetMessageCommon.CGTest> (NetMessageCommon.MessageType.CGTest);
			Register<NetMessageCommon.CGEnterRoom>(NetMessageCommon.MessageType.CGEnterRoom);  
			Register<NetMessageCommon.CGPromptBoxConfirm>(NetMessageCommon.MessageType.CGPromptBoxConfirm);
			Register<NetMessageCommon.CGAskReply>(NetMessageCommon.MessageType.CGAskReply);
			Register<NetMessageCommon.CGDecideSelectCardsAndAction>(NetMessageCommon.MessageType.CGDecideSelectCardsAndAction);
			Register<NetMessageCommon.CGSelectAttackPlayer>(NetMessageCommon.MessageType.CGSelectAttackPlayer);
			Register<NetMessageCommon.CGEndTurn>(NetMessageCommon.MessageType.CGEndTurn);
			Register<NetMessageCommon.CGCancel>(NetMessageCommon.MessageType.CGCancel);
			// CGSelectCamp is also registered in GCMessageRegister, so it appears in both
			// game-connection lists.
			Register<NetMessageCommon.CGSelectCamp>(NetMessageCommon.MessageType.CGSelectCamp);
			Register<NetMessageCommon.CGDecideSelectOpponentCapture>(NetMessageCommon.MessageType.CGDecideSelectOpponentCapture);
			Register<NetMessageCommon.CGTrustAi>(NetMessageCommon.MessageType.CGTrustAi);
			Register<NetMessageCommon.CGGameClientReady>(NetMessageCommon.MessageType.CGGameClientReady);
			Register<NetMessageCommon.CGTimeOut>(NetMessageCommon.MessageType.CGTimeOut);
			Register<NetMessageCommon.CGQuickChat>(NetMessageCommon.MessageType.CGQuickChat);
			Register<NetMessageCommon.CGQueryMatchGameProgressing>(NetMessageCommon.MessageType.CGQueryMatchGameProgressing);
			Register<NetMessageCommon.CGRequestQuitGame>(NetMessageCommon.MessageType.CGRequestQuitGame);
		}
	}
}
