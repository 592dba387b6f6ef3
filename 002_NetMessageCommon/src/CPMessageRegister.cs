using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.Profiling;

using ClientServerCommon;

/// <summary>
/// Links the message classes under this prefix to their message types. Entries pair with PC classes
/// of the same suffix.
/// </summary>
public class CPMessageRegister: MessageRegister
{
    public override void Init()
    {
        Register<NetMessageCommon.CPLogin>(NetMessageCommon.MessageType.CPLogin);
        Register<NetMessageCommon.CPTokenLogin>(NetMessageCommon.MessageType.CPTokenLogin);
		Register<NetMessageCommon.CPRegister>(NetMessageCommon.MessageType.CPRegister);
		// CPLoginTorreTor has no PC counterpart registered in PCMessageRegister.
		Register<NetMessageCommon.CPLoginTorreTor>(NetMessageCommon.MessageType.CPLoginTorreTor);
    }
}
