/*
 * Pairs each CP-prefixed NetMessageCommon class with its MessageType value through the inherited
 * Register<T>, called from the overridden Init. CPLogin, CPTokenLogin and CPRegister have PC-named
 * counterparts in PCMessageRegister.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.Profiling;

using ClientServerCommon;

public class CPMessageRegister: MessageRegister
{
    public override void Init()
    {
        Register<NetMessageCommon.CPLogin>(NetMessageCommon.MessageType.CP_LOGIN);
        Register<NetMessageCommon.CPTokenLogin>(NetMessageCommon.MessageType.CP_TOKEN_LOGIN);
		Register<NetMessageCommon.CPRegister>(NetMessageCommon.MessageType.CP_REGISTER);
		// CPLoginTorreTor has no PC counterpart registered in PCMessageRegister.
		Register<NetMessageCommon.CPLoginTorreTor>(NetMessageCommon.MessageType.CP_LOGIN_TORRETOR);
    }
}
