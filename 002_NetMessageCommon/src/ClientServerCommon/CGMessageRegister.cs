/*
 * Fills the CG message table inside the ClientServerCommon namespace. The overridden Init hands
 * each CG-prefixed NetMessageCommon class to the inherited Register<T> together with its
 * MessageType value. Several entries share a name stem with a GC entry in GCMessageRegister, such
 * as Test, EnterRoom, SelectCamp and TrustAi.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.Profiling;

namespace ClientServerCommon
{
	public class CGMessageRegister: MessageRegister
	{
		public override void Init()
		{
			Register<NetMessageCommon.CGTest> (NetMessageCommon.MessageType.CG_TEST);
			Register<NetMessageCommon.CGEnterRoom>(NetMessageCommon.MessageType.CG_ENTER_ROOM);  
			Register<NetMessageCommon.CGPromptBoxConfirm>(NetMessageCommon.MessageType.CG_PROMPT_BOX_CONFIRM);
			Register<NetMessageCommon.CGAskReply>(NetMessageCommon.MessageType.CG_ASK_REPLY);
			Register<NetMessageCommon.CGDecideSelectCardsAndAction>(NetMessageCommon.MessageType.CG_DECIDE_SELECT_CARDS_AND_ACTION);
			Register<NetMessageCommon.CGSelectAttackPlayer>(NetMessageCommon.MessageType.CG_SELECT_ATTACK_PLAYER);
			Register<NetMessageCommon.CGEndTurn>(NetMessageCommon.MessageType.CG_END_TURN);
			Register<NetMessageCommon.CGCancel>(NetMessageCommon.MessageType.CG_CANCEL);
			Register<NetMessageCommon.CGSelectCamp>(NetMessageCommon.MessageType.CG_SELECT_CAMP);
			// The enum value is spelled OPPONET while the class name says Opponent.
			// GC_ALLOW_SELECT_OPPONET_CAPTURES in GCMessageRegister uses the same enum spelling,
			// so search by that form.
			Register<NetMessageCommon.CGDecideSelectOpponentCapture>(NetMessageCommon.MessageType.CG_DECIDE_SELECT_OPPONET_CAPTURE);
			Register<NetMessageCommon.CGTrustAi>(NetMessageCommon.MessageType.CG_TRUST_AI);
			Register<NetMessageCommon.CGGameClientReady>(NetMessageCommon.MessageType.CG_GAME_CLIENT_READY);
			Register<NetMessageCommon.CGTimeOut>(NetMessageCommon.MessageType.CG_TIME_OUT);
			Register<NetMessageCommon.CGQuickChat>(NetMessageCommon.MessageType.CG_QUICK_CHAT);
			Register<NetMessageCommon.CGQueryMatchGameProgressing>(NetMessageCommon.MessageType.CG_QUERY_MATCH_GAME_PROGRESSING);
			Register<NetMessageCommon.CGRequestQuitGame>(NetMessageCommon.MessageType.CG_REQUEST_QUIT_GAME);
		}
	}
}
