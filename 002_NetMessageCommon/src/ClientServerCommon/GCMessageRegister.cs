/*
 * Fills the GC message table, the longest of these registers. The overridden Init passes each
 * NetMessageCommon class and its MessageType value to the inherited Register<T>, one call per
 * message. Most entries are GC-prefixed, and several share a name stem with a CG entry in
 * CGMessageRegister, such as Test, EnterRoom and TrustAi. The class and enum names do not always
 * match letter for letter, so look up an entry by its MessageType value rather than by guessing it
 * from the class name.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.Profiling;

namespace ClientServerCommon
{
    public class GCMessageRegister: MessageRegister
    {
        public override void Init()
        {
			// GC_TEST and CG_TEST are separate enum values, so GCTest and CGTest each keep their
			// own pairing.
			Register<NetMessageCommon.GCTest> (NetMessageCommon.MessageType.GC_TEST);
            Register<NetMessageCommon.GCEnterRoom>(NetMessageCommon.MessageType.GC_ENTER_ROOM);  
            Register<NetMessageCommon.GCPrompt>(NetMessageCommon.MessageType.GC_PROMPT);
            Register<NetMessageCommon.GCPromptBox>(NetMessageCommon.MessageType.GC_PROMPT_BOX);
            Register<NetMessageCommon.GCAsk>(NetMessageCommon.MessageType.GC_ASK);
            Register<NetMessageCommon.GCMoveCards>(NetMessageCommon.MessageType.GC_MOVE_CARDS);        
            Register<NetMessageCommon.GCGameStart>(NetMessageCommon.MessageType.GC_GAME_START);
            Register<NetMessageCommon.GCCurPlayer>(NetMessageCommon.MessageType.GC_CUR_PLAYER);
            Register<NetMessageCommon.GCAllowActionsForSelectCards>(NetMessageCommon.MessageType.GC_ALLOW_ACTIONS_FOR_SELECT_CARDS);
            Register<NetMessageCommon.GCAttributeChange>(NetMessageCommon.MessageType.GC_ATTRIBUTE_CHANGE);
            Register<NetMessageCommon.GCSyncCardsInfo>(NetMessageCommon.MessageType.GC_SYNC_CARDS_INFO);
            Register<NetMessageCommon.GCShowButton>(NetMessageCommon.MessageType.GC_SHOW_BUTTON);
            Register<NetMessageCommon.GCShowSelectCampPanel>(NetMessageCommon.MessageType.GC_SHOW_SELECT_CAMP_PANEL);
            Register<NetMessageCommon.CGSelectCamp>(NetMessageCommon.MessageType.CG_SELECT_CAMP);
            Register<NetMessageCommon.GCGameDealerComplete>(NetMessageCommon.MessageType.GC_GAME_DEALER_COMPLETE);
            Register<NetMessageCommon.GCAllowSelectOpponentCaptures>(NetMessageCommon.MessageType.GC_ALLOW_SELECT_OPPONET_CAPTURES);
            Register<NetMessageCommon.GCAttributeSync>(NetMessageCommon.MessageType.GC_ATTRIBUTE_SYNC);
            Register<NetMessageCommon.GCTrustAi>(NetMessageCommon.MessageType.GC_TRUST_AI);
            Register<NetMessageCommon.GCCurTargetPlayer>(NetMessageCommon.MessageType.GC_CUR_TARGET_PLAYER);
            Register<NetMessageCommon.GCTrigger>(NetMessageCommon.MessageType.GC_TRIGGER);
			// GCGameServerReady shares its Ready naming with CGGameClientReady in
			// CGMessageRegister. Each has its own MessageType value.
			Register<NetMessageCommon.GCGameServerReady>(NetMessageCommon.MessageType.GC_GAME_SERVER_READY);
            Register<NetMessageCommon.GCRoundNumber>(NetMessageCommon.MessageType.GC_ROUND_NUMBER);
            // GCSyncCachedMessage and GCSyncAllGameInfo further down are registered under separate
            // enum values, so each arrives as its own message type.
            Register<NetMessageCommon.GCSyncCachedMessage>(NetMessageCommon.MessageType.GC_SYNC_CACHED_MESSAGE);
            Register<NetMessageCommon.GCSyncCountdownTime>(NetMessageCommon.MessageType.GC_SYNC_COUNTDOWN_TIME); 
            Register<NetMessageCommon.GCPutCardTimes>(NetMessageCommon.MessageType.GC_PUT_CARD_TIMES);   
			Register<NetMessageCommon.GCActionDecided>(NetMessageCommon.MessageType.GC_ACTION_DECIDED);			
			Register<NetMessageCommon.GCTrimCard>(NetMessageCommon.MessageType.GC_TRIM_CARD);
			Register<NetMessageCommon.GCShowDiscardCaptureView>(NetMessageCommon.MessageType.GC_SHOW_DISCARD_CAPTURE_VIEW);
			Register<NetMessageCommon.GCNormalAttackStart>(NetMessageCommon.MessageType.GC_NORMAL_ATTACK_START);
			Register<NetMessageCommon.GCNormalAttackEnd>(NetMessageCommon.MessageType.GC_NORMAL_ATTACK_END);
			Register<NetMessageCommon.GCPlaySound>(NetMessageCommon.MessageType.GC_PLAY_SOUND);
			Register<NetMessageCommon.GCPlayFangShouSound>(NetMessageCommon.MessageType.GC_PLAY_FANG_SHOU_SOUND);
			Register<NetMessageCommon.GCPlayDiscardSound>(NetMessageCommon.MessageType.GC_PLAY_DISCARD_SOUND);
			Register<NetMessageCommon.GCHeadIconId>(NetMessageCommon.MessageType.GC_HEAD_ICON_ID);
			// The enum name carries CARD between SKILL and ID, which the class name
			// GCAttackSkillId leaves out.
			Register<NetMessageCommon.GCAttackSkillId>(NetMessageCommon.MessageType.GC_ATTACK_SKILL_CARD_ID);
			Register<NetMessageCommon.GCShowQuickChatMsg>(NetMessageCommon.MessageType.GC_SHOW_QUICK_CHAT_MSG);
			Register<NetMessageCommon.GCNickName>(NetMessageCommon.MessageType.GC_NICK_NAME);
			Register<NetMessageCommon.GCQueryGlobalGameInfo>(NetMessageCommon.MessageType.GC_QUERY_GLOBAL_GAME_INFO);
			Register<NetMessageCommon.GCQueryServiceInfo>(NetMessageCommon.MessageType.GC_QUERY_SERVICE_INFO);
			Register<NetMessageCommon.GCPlayCardEffect>(NetMessageCommon.MessageType.GC_PLAY_CARD_EFFECT);
			Register<NetMessageCommon.GCCompetitionResult>(NetMessageCommon.MessageType.GC_COMPETITION_RESULT);
			Register<NetMessageCommon.GCSyncAllGameInfo>(NetMessageCommon.MessageType.GC_SYNC_ALL_GAME_INFO);
			// GCQuitGameAllow is the GC entry whose stem is closest to CGRequestQuitGame in
			// CGMessageRegister.
			Register<NetMessageCommon.GCQuitGameAllow>(NetMessageCommon.MessageType.GC_QUIT_GAME_ALLOW);
			Register<NetMessageCommon.GCTotalBetting>(NetMessageCommon.MessageType.GC_TOTAL_BETTING);
			// GCSyncCardInfoDataOnly has its own MessageType value, apart from GCSyncCardsInfo
			// registered earlier, so the two are kept as distinct message types.
			Register<NetMessageCommon.GCSyncCardInfoDataOnly>(NetMessageCommon.MessageType.GC_SYNC_CARD_INFO_DATA_ONLY);
        }          
    }
}
