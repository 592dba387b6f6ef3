using UnityEngine;
using UnityEngine.Profiling;
using UnityEngine.Events;


using ClientServerCommon;

/// <summary>
/// Links the message classes under this prefix, including the login, token login and register
/// replies, to their message types.
/// </summary>
public class PCMessageRegister: MessageRegister
{
    public override void Init()
    {
		// The list includes PCRegister, which pairs with CPRegister in CPMessageRegister. Adding
		// or removing either one should be mirrored in the other.
		Register<NetMessageCommon.PCSubmitClientInfo> (NetMessageCommon.MessageType.PCSubmitClientInfo);
        Register<NetMessageCommon.PCLogin>(NetMessageCommon.MessageType.PCLogin);
        Register<NetMessageCommon.PCUpdateChatGroup>(NetMessageCommon.MessageType.PCUpdateChatGroup);
        Register<NetMessageCommon.PCRoomList>(NetMessageCommon.MessageType.PCRoomList);
        Register<NetMessageCommon.PCUpdateChatRecord>(NetMessageCommon.MessageType.PCUpdateChatRecord);
        Register<NetMessageCommon.PCTokenLogin>(NetMessageCommon.MessageType.PCTokenLogin);
		Register<NetMessageCommon.PCRegister>(NetMessageCommon.MessageType.PCRegister);
    }
}
