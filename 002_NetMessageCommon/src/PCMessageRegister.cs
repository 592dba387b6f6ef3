/*
 * Fills the PC message table. The overridden Init passes each PC-prefixed NetMessageCommon class
 * and its MessageType value to the inherited Register<T>. PCLogin, PCTokenLogin, PCRegister and
 * PCRoomList share name stems with entries in CPMessageRegister or CWMessageRegister.
 * PCSubmitClientInfo, PCUpdateChatGroup and PCUpdateChatRecord do not.
 */
using UnityEngine;
using UnityEngine.Profiling;
using UnityEngine.Events;


using ClientServerCommon;

public class PCMessageRegister: MessageRegister
{
    public override void Init()
    {
		Register<NetMessageCommon.PCSubmitClientInfo> (NetMessageCommon.MessageType.PC_SUBMIT_CLIENT_INFO);
        Register<NetMessageCommon.PCLogin>(NetMessageCommon.MessageType.PC_LOGIN);
        Register<NetMessageCommon.PCUpdateChatGroup>(NetMessageCommon.MessageType.PC_UPDATE_CHAT_GROUP);
        Register<NetMessageCommon.PCRoomList>(NetMessageCommon.MessageType.PC_ROOM_LIST);
        Register<NetMessageCommon.PCUpdateChatRecord>(NetMessageCommon.MessageType.PC_UPDATE_CHAT_RECORD);
        Register<NetMessageCommon.PCTokenLogin>(NetMessageCommon.MessageType.PC_TOKEN_LOGIN);
		Register<NetMessageCommon.PCRegister>(NetMessageCommon.MessageType.PC_REGISTER);
    }
}
