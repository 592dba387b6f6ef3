using UnityEngine;
using UnityEngine.Profiling;
using UnityEngine.Events;


using ClientServerCommon;

/// <summary>
/// Links each message class under this prefix to its message type, so traffic of that type can be
/// decoded into the matching class and dispatched.
/// </summary>
public class WCMessageRegister: MessageRegister
{
    /// <summary>
    /// Each line pairs one class with the message type of the same name. A new message needs both
    /// an entry here and a type in NetMessageCommon.MessageType before it can be decoded.
    /// </summary>
    public override void Init()
    {
		// The generic argument and the type value must name the same message. A mismatch compiles,
		// but the bytes are then read as the wrong class.
		Register<NetMessageCommon.WCShopItems> (NetMessageCommon.MessageType.WCShopItems);
        Register<NetMessageCommon.WCCancelMatchGame>(NetMessageCommon.MessageType.WCCancelMatchGame);
        Register<NetMessageCommon.WCSyncAccount>(NetMessageCommon.MessageType.WCSyncAccount);
        Register<NetMessageCommon.WCSyncItemInfo>(NetMessageCommon.MessageType.WCSyncItemInfo);
        Register<NetMessageCommon.WCSyncMailInfo>(NetMessageCommon.MessageType.WCSyncMailInfo);
        Register<NetMessageCommon.WCSyncRelationInfo>(NetMessageCommon.MessageType.WCSyncRelationInfo);
        Register<NetMessageCommon.WCCurPosition>(NetMessageCommon.MessageType.WCCurPosition);
        Register<NetMessageCommon.WCMatchGameProgressing>(NetMessageCommon.MessageType.WCMatchGameProgressing);
        Register<NetMessageCommon.WCMatchGameInfo>(NetMessageCommon.MessageType.WCMatchGameInfo);
        Register<NetMessageCommon.WCBuyItem>(NetMessageCommon.MessageType.WCBuyItem);
        Register<NetMessageCommon.WCUseItem>(NetMessageCommon.MessageType.WCUseItem);
        Register<NetMessageCommon.WCIapResponse>(NetMessageCommon.MessageType.WCIapResponse);
        Register<NetMessageCommon.WCIapAlipayPayResponse>(NetMessageCommon.MessageType.WCIapAlipayPayResponse);
        Register<NetMessageCommon.WCExchangeCdKey>(NetMessageCommon.MessageType.WCExchangeCdKey);
        Register<NetMessageCommon.WCGetMissionReward>(NetMessageCommon.MessageType.WCGetMissionReward);
        Register<NetMessageCommon.WCArenaInfo>(NetMessageCommon.MessageType.WCArenaInfo);
		Register<NetMessageCommon.WCUsePrivateCard>(NetMessageCommon.MessageType.WCUsePrivateCard);
		Register<NetMessageCommon.WCCardSlotUpgrade>(NetMessageCommon.MessageType.WCCardSlotUpgrade);
		Register<NetMessageCommon.WCSortedAccountList>(NetMessageCommon.MessageType.WCSortedAccountList);
		Register<NetMessageCommon.WCNewChatGroup>(NetMessageCommon.MessageType.WCNewChatGroup);
		Register<NetMessageCommon.WCAccountInfos>(NetMessageCommon.MessageType.WCAccountInfos);
		Register<NetMessageCommon.WCGameEnd>(NetMessageCommon.MessageType.WCGameEnd);
		Register<NetMessageCommon.WCVisitorBind>(NetMessageCommon.MessageType.WCVisitorBind);
		Register<NetMessageCommon.WCRequestAddress>(NetMessageCommon.MessageType.WCRequestAddress);
		Register<NetMessageCommon.WCChangeAddress>(NetMessageCommon.MessageType.WCChangeAddress);
		Register<NetMessageCommon.WCGetAward>(NetMessageCommon.MessageType.WCGetAward);
        // TestRouter is also registered in CWMessageRegister, so a change to this class affects
        // both lists.
        Register<NetMessageCommon.TestRouter>(NetMessageCommon.MessageType.TestRouter);
    }
}
