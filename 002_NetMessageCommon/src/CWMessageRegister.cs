using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.Profiling;

using ClientServerCommon;

/// <summary>
/// Links the message classes under this prefix to their message types. Many entries pair with a WC
/// class of the same suffix, such as CWBuyItem and WCBuyItem.
/// </summary>
public class CWMessageRegister : MessageRegister
{
    /// <summary>
    /// When a CW message is added that has a matching WC message, both registers need an entry.
    /// Otherwise one direction of that exchange has no class linked to its type.
    /// </summary>
    public override void Init()
    {
        Register<NetMessageCommon.CWCancelMatchGame>(NetMessageCommon.MessageType.CWCancelMatchGame);
        Register<NetMessageCommon.CWRequestShopItems>(NetMessageCommon.MessageType.CWRequestShopItems);
        Register<NetMessageCommon.CWGetChatGroup>(NetMessageCommon.MessageType.CWGetChatGroup);
        Register<NetMessageCommon.CWRoomList>(NetMessageCommon.MessageType.CWRoomList);
        Register<NetMessageCommon.CWBuyItem>(NetMessageCommon.MessageType.CWBuyItem);
        Register<NetMessageCommon.CWUseItem>(NetMessageCommon.MessageType.CWUseItem);
        Register<NetMessageCommon.CWIapRequest>(NetMessageCommon.MessageType.CWIapRequest);
        Register<NetMessageCommon.CWExchangeCdKey>(NetMessageCommon.MessageType.CWExchangeCdKey);
        Register<NetMessageCommon.CWGetMissionReward>(NetMessageCommon.MessageType.CWGetMissionReward);
        Register<NetMessageCommon.CWArenaInfo>(NetMessageCommon.MessageType.CWArenaInfo);
        Register<NetMessageCommon.CWAbortArenaInfo>(NetMessageCommon.MessageType.CWAbortArenaInfo);
        Register<NetMessageCommon.CWMatchGame>(NetMessageCommon.MessageType.CWMatchGame);
        Register<NetMessageCommon.CWCardSlotUpgrade>(NetMessageCommon.MessageType.CWCardSlotUpgrade);
		Register<NetMessageCommon.CWUsePrivateCard>(NetMessageCommon.MessageType.CWUsePrivateCard);
		Register<NetMessageCommon.CWSendMail>(NetMessageCommon.MessageType.CWSendMail);
		Register<NetMessageCommon.CWReadMail>(NetMessageCommon.MessageType.CWReadMail);
		Register<NetMessageCommon.CWGetItemsMail>(NetMessageCommon.MessageType.CWGetItemsMail);
		// CWGM is registered like any other message. This list places no restriction on when it
		// may be sent.
		Register<NetMessageCommon.CWGM>(NetMessageCommon.MessageType.CWGM);
		Register<NetMessageCommon.CWRequestRankingInfos>(NetMessageCommon.MessageType.CWRequestRankingInfos);
		Register<NetMessageCommon.CWNewChatGroup>(NetMessageCommon.MessageType.CWNewChatGroup);
		Register<NetMessageCommon.CWGetBackwardChatRecordHistory>(NetMessageCommon.MessageType.CWGetBackwardChatRecordHistory);
		Register<NetMessageCommon.CWSendChatRecord>(NetMessageCommon.MessageType.CWSendChatRecord);
		Register<NetMessageCommon.CWRequestAccountInfos>(NetMessageCommon.MessageType.CWRequestAccountInfos);
		Register<NetMessageCommon.CWJoinChatGroup>(NetMessageCommon.MessageType.CWJoinChatGroup);
		Register<NetMessageCommon.CWQuitChatGroup>(NetMessageCommon.MessageType.CWQuitChatGroup);
		Register<NetMessageCommon.CWGetGiftRequest>(NetMessageCommon.MessageType.CWGetGiftRequest);
		Register<NetMessageCommon.CWAddRelationInfoRequest>(NetMessageCommon.MessageType.CWAddRelationInfoRequest);
		Register<NetMessageCommon.CWAddRelationInfoResponse>(NetMessageCommon.MessageType.CWAddRelationInfoResponse);
		Register<NetMessageCommon.CWDelRelationInfo>(NetMessageCommon.MessageType.CWDelRelationInfo);
		Register<NetMessageCommon.CWSuggestion>(NetMessageCommon.MessageType.CWSuggestion);
		Register<NetMessageCommon.CWVisitorBind>(NetMessageCommon.MessageType.CWVisitorBind);
		Register<NetMessageCommon.CWGameMatchInviteIdRequest>(NetMessageCommon.MessageType.CWGameMatchInviteIdRequest);
		Register<NetMessageCommon.CWRequestAddress>(NetMessageCommon.MessageType.CWRequestAddress);
		Register<NetMessageCommon.CWChangeAddress>(NetMessageCommon.MessageType.CWChangeAddress);
		Register<NetMessageCommon.CWGetAward>(NetMessageCommon.MessageType.CWGetAward);
        // TestRouter uses the same class and type as the final entry in WCMessageRegister, so both
        // lists cover it.
        Register<NetMessageCommon.TestRouter>(NetMessageCommon.MessageType.TestRouter);
    }
}
