using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.Profiling;

namespace ClientServerCommon
{
    /// <summary>
    /// Declared inside ClientServerCommon, while most other registers sit in the global namespace
    /// and import it. Code that refers to this class from outside that namespace needs the using
    /// directive.
    /// </summary>
    public class GCMessageRegister: MessageRegister
    {
        /// <summary>
        /// Lists every message class under this prefix that the game connection links to a type. A
        /// message missing from this list has no class linked to its type here.
        /// </summary>
        public override void Init()
        {
			// Each generic argument must be the class that matches its message type value. The
			// compiler does not check the pairing, so a swapped pair would only fail at runtime
			// when that message is decoded.
			Register<NetMessageCommon.GCTest> (NetMessageCommon.MessageType.GCTest);
            Register<NetMessageCommon.GCEnterRoom>(NetMessageCommon.MessageType.GCEnterRoom);  
            Register<NetMessageCommon.GCPrompt>(NetMessageCommon.MessageType.GCPrompt);
            Register<NetMessageCommon.GCPromptBox>(NetMessageCommon.MessageType.GCPromptBox);
            Register<NetMessageCommon.GCAsk>(NetMessageCommon.MessageType.GCAsk);
            Register<NetMessageCommon.GCMoveCards>(NetMessageCommon.MessageType.GCMoveCards);        
            Register<NetMessageCommon.GCGameStart>(NetMessageCommon.MessageType.GCGameStart);
            Register<NetMessageCommon.GCCurPlayer>(NetMessageCommon.MessageType.GCCurPlayer);
            Register<NetMessageCommon.GCAllowActionsForSelectCards>(NetMessageCommon.MessageType.GCAllowActionsForSelectCards);
            Register<NetMessageCommon.GCAttributeChange>(NetMessageCommon.MessageType.GCAttributeChange);
            Register<NetMessageCommon.GCSyncCardsInfo>(NetMessageCommon.MessageType.GCSyncCardsInfo);
            Register<NetMessageCommon.GCShowButton>(NetMessageCommon.MessageType.GCShowButton);
            Register<NetMessageCommon.GCShowSelectCampPanel>(NetMessageCommon.MessageType.GCShowSelectCampPanel);
            // This entry uses the CG prefix although it sits in the GC list. CGMessageRegister
            // registers the same class and type too, so both registers hold a link for
            // CGSelectCamp.
            Register<NetMessageCommon.CGSelectCamp>(NetMessageCommon.MessageType.CGSelectCamp);
            Register<NetMessageCommon.GCGameDealerComplete>(NetMessageCommon.MessageType.GCGameDealerComplete);
            Register<NetMessageCommon.GCAllowSelectOpponentCaptures>(NetMessageCommon.MessageType.GCAllowSelectOpponentCaptures);
            Register<NetMessageCommon.GCAttributeSync>(NetMessageCommon.MessageType.GCAttributeSync);
            Register<NetMessageCommon.GCTrustAi>(NetMessageCommon.MessageType.GCTrustAi);
            Register<NetMessageCommon.GCCurTargetPlayer>(NetMessageCommon.MessageType.GCCurTargetPlayer);
            Register<NetMessageCommon.GCTrigger>(NetMessageCommon.MessageType.GCTrigger);
			Register<NetMessageCommon.GCGameServerReady>(NetMessageCommon.MessageType.GCGameServerReady);
            Register<NetMessageCommon.GCRoundNumber>(NetMessageCommon.MessageType.GCRoundNumber);
            Register<NetMessageCommon.GCSyncCachedMessage>(NetMessageCommon.MessageType.GCSyncCachedMessage);
            Register<NetMessageCommon.GCSyncCountdownTime>(NetMessageCommon.MessageType.GCSyncCountdownTime); 
            Register<NetMessageCommon.GCPutCardTimes>(NetMessageCommon.MessageType.GCPutCardTimes);   
			Register<NetMessageCommon.GCActionDecided>(NetMessageCommon.MessageType.GCActionDecided);			
			Register<NetMessageCommon.GCTrimCard>(NetMessageCommon.MessageType.GCTrimCard);
			Register<NetMessageCommon.GCShowDiscardCaptureView>(NetMessageCommon.MessageType.GCShowDiscardCaptureView);
			Register<NetMessageCommon.GCNormalAttackStart>(NetMessageCommon.MessageType.GCNormalAttackStart);
			Register<NetMessageCommon.GCNormalAttackEnd>(NetMessageCommon.MessageType.GCNormalAttackEnd);
			Register<NetMessageCommon.GCPlaySound>(NetMessageCommon.MessageType.GCPlaySound);
			Register<NetMessageCommon.GCPlayFangShouSound>(NetMessageCommon.MessageType.GCPlayFangShouSound);
			Register<NetMessageCommon.GCPlayDiscardSound>(NetMessageCommon.MessageType.GCPlayDiscardSound);
			Register<NetMessageCommon.GCHeadIconId>(NetMessageCommon.MessageType.GCHeadIconId);
			Register<NetMessageCommon.GCAttackSkillId>(NetMessageCommon.MessageType.GCAttackSkillId);
			Register<NetMessageCommon.GCShowQuickChatMsg>(NetMessageCommon.MessageType.GCShowQuickChatMsg);
			Register<NetMessageCommon.GCNickName>(NetMessageCommon.MessageType.GCNickName);
			Register<NetMessageCommon.GCQueryGlobalGameInfo>(NetMessageCommon.MessageType.GCQueryGlobalGameInfo);
			Register<NetMessageCommon.GCQueryServiceInfo>(NetMessageCommon.MessageType.GCQueryServiceInfo);
			Register<NetMessageCommon.GCPlayCardEffect>(NetMessageCommon.MessageType.GCPlayCardEffect);
			Register<NetMessageCommon.GCCompetitionResult>(NetMessageCommon.MessageType.GCCompetitionResult);
			// GCSyncAllGameInfo and GCSyncCardInfoDataOnly are both registered with
			// GCSyncCardsInfo above. Each is a separate type, and every one of them needs its own
			// entry to be decoded.
			Register<NetMessageCommon.GCSyncAllGameInfo>(NetMessageCommon.MessageType.GCSyncAllGameInfo);
			Register<NetMessageCommon.GCQuitGameAllow>(NetMessageCommon.MessageType.GCQuitGameAllow);
			Register<NetMessageCommon.GCTotalBetting>(NetMessageCommon.MessageType.GCTotalBetting);
			Register<NetMessageCommon.GCSyncCardInfoDataOnly>(NetMessageCommon.MessageType.GCSyncCardInfoDataOnly);
        }          
    }
}
