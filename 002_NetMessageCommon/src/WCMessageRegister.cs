/*
 * Fills the WC message table. The overridden Init passes each NetMessageCommon class and its
 * MessageType value to the inherited Register<T>. Many entries share a name stem with a CW entry
 * in CWMessageRegister, such as CancelMatchGame, BuyItem, UseItem, ExchangeCdKey,
 * GetMissionReward, ArenaInfo, VisitorBind and GetAward. So a change on one side may need its
 * partner changed as well.
 */
using UnityEngine;
using UnityEngine.Profiling;
using UnityEngine.Events;


using ClientServerCommon;

public class WCMessageRegister: MessageRegister
{
    public override void Init()
    {
		Register<NetMessageCommon.WCShopItems> (NetMessageCommon.MessageType.WC_SHOP_ITEMS);
        Register<NetMessageCommon.WCCancelMatchGame>(NetMessageCommon.MessageType.WC_CANCEL_MATCH_GAME);
        Register<NetMessageCommon.WCSyncAccount>(NetMessageCommon.MessageType.WC_SYNC_ACCOUNT);
        Register<NetMessageCommon.WCSyncItemInfo>(NetMessageCommon.MessageType.WC_SYNC_ITEM_INFO);
        Register<NetMessageCommon.WCSyncMailInfo>(NetMessageCommon.MessageType.WC_SYNC_MAIL_INFO);
        Register<NetMessageCommon.WCSyncRelationInfo>(NetMessageCommon.MessageType.WC_SYNC_RELATION_INFO);
        Register<NetMessageCommon.WCCurPosition>(NetMessageCommon.MessageType.WC_CUR_POSITION);
        // WCMatchGameProgressing shares its stem with CGQueryMatchGameProgressing in
        // CGMessageRegister, not with a CW entry.
        Register<NetMessageCommon.WCMatchGameProgressing>(NetMessageCommon.MessageType.WC_MATCH_GAME_PROGRESSING);
        Register<NetMessageCommon.WCMatchGameInfo>(NetMessageCommon.MessageType.WC_MATCH_GAME_INFO);
        Register<NetMessageCommon.WCBuyItem>(NetMessageCommon.MessageType.WC_BUY_ITEM);
        Register<NetMessageCommon.WCUseItem>(NetMessageCommon.MessageType.WC_USE_ITEM);
        Register<NetMessageCommon.WCIapResponse>(NetMessageCommon.MessageType.WC_IAP_RESPONSE);
        // Two WC classes sit beside the single CWIapRequest in CWMessageRegister: WCIapResponse
        // and WCIapAlipayPayResponse. Each has its own MessageType value.
        Register<NetMessageCommon.WCIapAlipayPayResponse>(NetMessageCommon.MessageType.WC_IAP_ALIPAY_PAY_RESPONSE);
        Register<NetMessageCommon.WCExchangeCdKey>(NetMessageCommon.MessageType.WC_EXCHANGE_CD_KEY);
        Register<NetMessageCommon.WCGetMissionReward>(NetMessageCommon.MessageType.WC_GET_MISSION_REWARD);
        Register<NetMessageCommon.WCArenaInfo>(NetMessageCommon.MessageType.WC_ARENA_INFO);
		Register<NetMessageCommon.WCUsePrivateCard>(NetMessageCommon.MessageType.WC_USE_PRIVATECARD);
		Register<NetMessageCommon.WCCardSlotUpgrade>(NetMessageCommon.MessageType.WC_CARD_SLOT_UPGRADE);
		// The class is named with List while the enum value ends in ACCOUNT_INFOS, so search by
		// the enum name when tracing this message.
		Register<NetMessageCommon.WCSortedAccountList>(NetMessageCommon.MessageType.WC_SORTED_ACCOUNT_INFOS);
		Register<NetMessageCommon.WCNewChatGroup>(NetMessageCommon.MessageType.WC_NEW_CHAT_GROUP);
		Register<NetMessageCommon.WCAccountInfos>(NetMessageCommon.MessageType.WC_ACCOUNT_INFOS);
		Register<NetMessageCommon.WCGameEnd>(NetMessageCommon.MessageType.WC_GAME_END);
		Register<NetMessageCommon.WCVisitorBind>(NetMessageCommon.MessageType.WC_VISITOR_BIND);
		Register<NetMessageCommon.WCRequestAddress>(NetMessageCommon.MessageType.WC_REQUEST_ADDRESS);
		Register<NetMessageCommon.WCChangeAddress>(NetMessageCommon.MessageType.WC_CHANGE_ADDRESS);
		Register<NetMessageCommon.WCGetAward>(NetMessageCommon.MessageType.WC_GET_AWARD);
		Register<NetMessageCommon.WCAddRelationInfoRequest>(NetMessageCommon.MessageType.WC_ADD_RELATION_INFO_REQUEST);
        // The same TestRouter and TEST_ROUTER pairing is also registered in CWMessageRegister.
        Register<NetMessageCommon.TestRouter>(NetMessageCommon.MessageType.TEST_ROUTER);
    }
}
