/*
 * Fills the CW message table. The overridden Init calls the inherited Register<T> once per message
 * class, pairing each CW-prefixed class in NetMessageCommon with the MessageType value of matching
 * name. Many of these share a name stem with an entry in WCMessageRegister, such as BuyItem,
 * UseItem, ExchangeCdKey, ArenaInfo and CardSlotUpgrade. So adding or changing a message here may
 * call for the matching change there. Nothing in this file derives the enum value from the type
 * argument, so the two are kept in step by hand on each line.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.Profiling;

using ClientServerCommon;

public class CWMessageRegister : MessageRegister
{
    public override void Init()
    {
        Register<NetMessageCommon.CWCancelMatchGame>(NetMessageCommon.MessageType.CW_CANCEL_MATCH_GAME);
        Register<NetMessageCommon.CWRequestShopItems>(NetMessageCommon.MessageType.CW_REQUEST_SHOP_ITEMS);
        Register<NetMessageCommon.CWGetChatGroup>(NetMessageCommon.MessageType.CW_GET_CHAT_GROUP);
        Register<NetMessageCommon.CWRoomList>(NetMessageCommon.MessageType.CW_ROOM_LIST);
        Register<NetMessageCommon.CWBuyItem>(NetMessageCommon.MessageType.CW_BUY_ITEM);
        Register<NetMessageCommon.CWUseItem>(NetMessageCommon.MessageType.CW_USE_ITEM);
        Register<NetMessageCommon.CWIapRequest>(NetMessageCommon.MessageType.CW_IAP_REQUEST);
        Register<NetMessageCommon.CWExchangeCdKey>(NetMessageCommon.MessageType.CW_EXCHANGE_CD_KEY);
        Register<NetMessageCommon.CWGetMissionReward>(NetMessageCommon.MessageType.CW_GET_MISSION_REWARD);
        Register<NetMessageCommon.CWArenaInfo>(NetMessageCommon.MessageType.CW_ARENA_INFO);
        Register<NetMessageCommon.CWAbortArenaInfo>(NetMessageCommon.MessageType.CW_ABORT_ARENA_INFO);
        Register<NetMessageCommon.CWMatchGame>(NetMessageCommon.MessageType.CW_MATCH_GAME);
        Register<NetMessageCommon.CWCardSlotUpgrade>(NetMessageCommon.MessageType.CW_CARD_SLOT_UPGRADE);
		// The enum name joins PRIVATECARD as one word, unlike the class name, so search by the
		// exact enum spelling when tracing this message.
		Register<NetMessageCommon.CWUsePrivateCard>(NetMessageCommon.MessageType.CW_USE_PRIVATECARD);
		Register<NetMessageCommon.CWSendMail>(NetMessageCommon.MessageType.CW_SEND_MAIL);
		Register<NetMessageCommon.CWReadMail>(NetMessageCommon.MessageType.CW_READ_MAIL);
		Register<NetMessageCommon.CWGetItemsMail>(NetMessageCommon.MessageType.CW_GET_ITEMS_MAIL);
		Register<NetMessageCommon.CWGM>(NetMessageCommon.MessageType.CW_GM);
		Register<NetMessageCommon.CWRequestRankingInfos>(NetMessageCommon.MessageType.CW_REQUEST_RANKING_INFOS);
		Register<NetMessageCommon.CWNewChatGroup>(NetMessageCommon.MessageType.CW_NEW_CHAT_GROUP);
		Register<NetMessageCommon.CWGetBackwardChatRecordHistory>(NetMessageCommon.MessageType.CW_GET_BACKWARD_CHAT_RECORD_HISTORY);
		Register<NetMessageCommon.CWSendChatRecord>(NetMessageCommon.MessageType.CW_SEND_CHAT_RECORD);
		Register<NetMessageCommon.CWRequestAccountInfos>(NetMessageCommon.MessageType.CW_REQUEST_ACCOUNT_INFOS);
		Register<NetMessageCommon.CWJoinChatGroup>(NetMessageCommon.MessageType.CW_JOIN_CHAT_GROUP);
		Register<NetMessageCommon.CWQuitChatGroup>(NetMessageCommon.MessageType.CW_QUIT_CHAT_GROUP);
		Register<NetMessageCommon.CWGetGiftRequest>(NetMessageCommon.MessageType.CW_GET_GIFT_REQUEST);
		// Both the request and the response for adding a relation are registered as CW messages.
		// Only the request has a WC-named partner, WCAddRelationInfoRequest.
		Register<NetMessageCommon.CWAddRelationInfoRequest>(NetMessageCommon.MessageType.CW_ADD_RELATION_INFO_REQUEST);
		Register<NetMessageCommon.CWAddRelationInfoResponse>(NetMessageCommon.MessageType.CW_ADD_RELATION_INFO_RESPONSE);
		Register<NetMessageCommon.CWDelRelationInfo>(NetMessageCommon.MessageType.CW_DEL_RELATION_INFO);
		Register<NetMessageCommon.CWSuggestion>(NetMessageCommon.MessageType.CW_SUGGESTION);
		Register<NetMessageCommon.CWVisitorBind>(NetMessageCommon.MessageType.CW_VISITOR_BIND);
		Register<NetMessageCommon.CWGameMatchInviteIdRequest>(NetMessageCommon.MessageType.CW_GAME_MATCH_INVITE_ID_REQUEST);
		Register<NetMessageCommon.CWRequestAddress>(NetMessageCommon.MessageType.CW_REQUEST_ADDRESS);
		Register<NetMessageCommon.CWChangeAddress>(NetMessageCommon.MessageType.CW_CHANGE_ADDRESS);
		Register<NetMessageCommon.CWGetAward>(NetMessageCommon.MessageType.CW_GET_AWARD);
        // TestRouter has no CW prefix. It is registered with TEST_ROUTER in WCMessageRegister as
        // well, so both tables hold this same pairing and a change to it touches both files.
        Register<NetMessageCommon.TestRouter>(NetMessageCommon.MessageType.TEST_ROUTER);
    }
}
