/*
 * Drives one player's head panel during a match. OnCreate caches widgets from the prefab's
 * named-object map, wires the attack and info buttons plus an optional quick-chat button, and
 * attaches a UIEffect to each optional effect object it finds. Callers then push state in through
 * the public setters and the show and play methods: name, gold, the energy sprite, the countdown
 * and the highlight flags. Button handlers convert this panel's Index to a seat index through the
 * game data module, then post client messages or toggle the quick-chat view. OnDestroy tears down
 * only the UIEffects that OnCreate created.
 */
using System.Collections.Generic;
using Database;
using GameLogic;
using GameService.ClientServerCommon;
using NetMessageCommon;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace ViewModules.ViewCommon {
    public class PlayerHeadPanel : RepeatViewItem {
        /// <summary>
        /// Time seen at the last countdown tick, or -1 while no countdown is running; SetCountdown
        /// compares against it to pace the tick sound and resets it when the countdown leaves its
        /// window.
        /// </summary>
        private double prevoustime = -1;
        private Text m_textUserName;
        private Text m_textGold;
        private GameObject m_imgTextEnergy;
        private Text m_textCountdown;
        private GameObject m_buttonAttack;
        private GameObject m_ShowInfoButton;
        private GameObject m_objCurrentFlag;
        private GameObject m_objCurrentTargetFlag;
        private GameObject m_objTrustFlag;
        private GameObject m_objCountDownBack;
        private Image m_imageHeadIcon;

        private GameObject m_QuickChat_longMsg;
        private GameObject m_QuickChat_longMsgImg;
        private GameObject m_QuickChat_shortMsg;
        private GameObject m_QuickChat_shortMsgImg;

        private GameObject m_currentFlagEffectUI;
        private GameObject m_currentTargetFlagEffectUI;
        private UIEffect m_uiEffect_current;
        private UIEffect m_uiEffect_target;

        private GameObject m_engergyEffectUI_HPUP;//能量值的UI特效
        private UIEffect m_engergyEffect_HPUP;
        private GameObject m_engergyEffectUI_HPDOWN;//能量值的UI特效
        private UIEffect m_engergyEffect_HPDOWN;

        private GameObject m_selectTargetEffectUI;
        private UIEffect m_selectTargetUIEffect;

        /// <summary>
        /// Keys read with the indexer must exist in the map, or the lookup throws
        /// KeyNotFoundException. Only the quick-chat button and the five effect objects are guarded
        /// by ContainsKey, so only those may be absent, which leaves their fields null.
        /// </summary>
        protected override void OnCreate(Dictionary<string, GameObject> allGameObjects) {
            m_textUserName = allGameObjects["PG_UserNameText"].GetComponent<Text>();
            m_textGold = allGameObjects["PG_GoldText"].GetComponent<Text>();
            m_imgTextEnergy = allGameObjects["PG_EnergyImgText"];
            m_textCountdown = allGameObjects["PG_CountdownText"].GetComponent<Text>();
            m_buttonAttack = allGameObjects["PG_AttackButton"];
            m_ShowInfoButton = allGameObjects["PG_ShowInfoButton"];
            m_objCurrentFlag = allGameObjects["PG_CurrentFlagImage"];
            m_objCurrentTargetFlag = allGameObjects["PG_CurrentTargetFlagImage"];
            m_objTrustFlag = allGameObjects["PG_TrustText"];
            m_objCountDownBack = allGameObjects["PG_CountDownBack"];
            m_imageHeadIcon = allGameObjects["PG_HeadIconImage"].GetComponent<Image>();
            m_QuickChat_longMsg = allGameObjects["PG_QuickChatLongBack"];
            m_QuickChat_shortMsg = allGameObjects["PG_QuickChatShortBack"];
            m_QuickChat_longMsgImg = allGameObjects["PG_LongTextImg"];
            m_QuickChat_shortMsgImg = allGameObjects["PG_ShortTextImg"];

            if (allGameObjects.ContainsKey("PG_ShowQuickChat"))
            {
                ViewTools.subscribeButtonEvent(allGameObjects["PG_ShowQuickChat"], onButtonShowQuickChat, true);
            }
           
            ViewTools.subscribeButtonEvent(m_buttonAttack, onButtonAttack, true);
            ViewTools.subscribeButtonEvent(m_ShowInfoButton, onShowInfoButtonAttack, true);

            if (allGameObjects.ContainsKey("PG_CurrentFlagUIEffect")) {
                m_currentFlagEffectUI = allGameObjects["PG_CurrentFlagUIEffect"];
                m_uiEffect_current = m_currentFlagEffectUI.AddComponent<UIEffect>();
                m_uiEffect_current.Create(m_currentFlagEffectUI, null);
            }

            if (allGameObjects.ContainsKey("PG_CurrentTargetFlagUIEffect")) {
                m_currentTargetFlagEffectUI = allGameObjects["PG_CurrentTargetFlagUIEffect"];
                m_uiEffect_target = m_currentTargetFlagEffectUI.AddComponent<UIEffect>();
                m_uiEffect_target.Create(m_currentTargetFlagEffectUI, null);
            }

            if (allGameObjects.ContainsKey("PG_EnergyEffect_HPUP")) {
                m_engergyEffectUI_HPUP = allGameObjects["PG_EnergyEffect_HPUP"];
                m_engergyEffect_HPUP = m_engergyEffectUI_HPUP.AddComponent<UIEffect>();
                // Energy and target effects get a name suffixed with Index, so panels at different
                // indices pass different names; Index 2 gives PG_EnergyEffect_HPUP_2. The two flag
                // effects pass null instead.
                m_engergyEffect_HPUP.Create(m_engergyEffectUI_HPUP, "PG_EnergyEffect_HPUP_" + Index);
            }

            if (allGameObjects.ContainsKey("PG_EnergyEffect_HPDOWN")) {
                m_engergyEffectUI_HPDOWN = allGameObjects["PG_EnergyEffect_HPDOWN"];
                m_engergyEffect_HPDOWN = m_engergyEffectUI_HPDOWN.AddComponent<UIEffect>();
                m_engergyEffect_HPDOWN.Create(m_engergyEffectUI_HPDOWN, "PG_EnergyEffect_HPDOWN_" + Index);
            }

            if (allGameObjects.ContainsKey("PG_TargetUIEffect")) {
                m_selectTargetEffectUI = allGameObjects["PG_TargetUIEffect"];
                m_selectTargetUIEffect = m_selectTargetEffectUI.AddComponent<UIEffect>();
                m_selectTargetUIEffect.Create(m_selectTargetEffectUI, "PG_TargetUIEffect_" + Index);

            }

            // The attack button starts hidden; showAttackButton is what reveals it.
            m_buttonAttack.SetActive(false);
        }

        /// <summary>
        /// Only effects that OnCreate built are non-null here, so the null checks cover prefabs
        /// that lack the optional effect objects.
        /// </summary>
        protected override void OnDestroy() {
            m_currentFlagEffectUI = null;
            if (m_uiEffect_current != null) m_uiEffect_current.Destroy();

            m_currentTargetFlagEffectUI = null;
            if (m_uiEffect_target != null) m_uiEffect_target.Destroy();

            m_engergyEffectUI_HPUP = null;
            if (m_engergyEffect_HPUP != null) m_engergyEffect_HPUP.Destroy();

            m_engergyEffectUI_HPDOWN = null;
            if (m_engergyEffect_HPDOWN != null) m_engergyEffect_HPDOWN.Destroy();

            m_selectTargetEffectUI = null;
            if (m_selectTargetUIEffect != null) m_selectTargetUIEffect.Destroy();
        }
        //================================ 开放出去的方法 =============================
        public void hideQuickChatMsg() {
            m_QuickChat_longMsg.SetActive(false);
            m_QuickChat_shortMsg.SetActive(false);
        }

        public void showQuickChatMsg(int selectedIndex) {
            // The sprite's width picks the bubble. A width above 130 uses the long bubble and
            // anything else the short one; a 200-wide sprite shows the long bubble and hides the
            // short. Either way exactly one bubble ends up active, and SetNativeSize resizes the
            // image to fit the sprite.
            Sprite msgSprite = (Sprite)Resources.Load("UI/QuickChat/" + selectedIndex, typeof(Sprite));
            //-------这里注意字数长短，已经控制好字数
            if (msgSprite.textureRect.width > 130) {
                m_QuickChat_longMsg.SetActive(true);
                m_QuickChat_longMsgImg.GetComponent<Image>().sprite = msgSprite;
                m_QuickChat_longMsgImg.GetComponent<Image>().SetNativeSize();
                m_QuickChat_shortMsg.SetActive(false);
            }
            else {
                m_QuickChat_longMsg.SetActive(false);
                m_QuickChat_shortMsg.SetActive(true);
                m_QuickChat_shortMsgImg.GetComponent<Image>().sprite = msgSprite;
                m_QuickChat_shortMsgImg.GetComponent<Image>().SetNativeSize();
            }

        }

        public void SetUserName(string userName) {
            m_textUserName.text = userName;
        }

        public void SetGold(long gold) {
            m_textGold.text = gold.ToString();
        }

        public void SetEnergy(long energy) {
            // Energy is shown as a sprite rather than text: energy 3 loads
            // InScene/Number/NumberInScene0:3 through ResourcesManager.
            Sprite spr = (Sprite)ResourcesManager.Load("InScene/Number/NumberInScene0:" + energy, typeof(Sprite));
            m_imgTextEnergy.GetComponent<Image>().sprite = spr;
        }

        public void SetCountdown(double time, bool isTimerRunning, bool isPlaySound) {
            // The countdown background and tick sound apply only while the timer runs and time
            // lies in (0, MAX_ONE_TURN_TIME - ENTER_COUNT_DOWN_COST_TIME]. Outside that window,
            // prevoustime resets to -1 and the background hides.
            if (time > 0 && time <= GameConstant.MAX_ONE_TURN_TIME - GameConstant.ENTER_COUNT_DOWN_COST_TIME && isTimerRunning == true) {
                if (prevoustime == -1) {
                    prevoustime = time;
                }
                // The sound fires only after time has dropped by more than one second since the
                // last tick. Starting at 10, a call with 9.5 is silent, while 8.9 plays it and
                // moves the reference to 8.9. A drop of exactly 1 does not count.
                if (prevoustime - time > 1) {
                    if (isPlaySound) {
                        GameUtil.PlaySound( "UI/A11_jishi");
                    }
                    prevoustime = time;
                }
                m_objCountDownBack.SetActive(true);
            }
            else {
                prevoustime = -1;
                m_objCountDownBack.SetActive(false);
            }

            // The text updates on every call, even outside the window; "#0" rounds to a whole
            // number, so 8.9 displays as 9.
            m_textCountdown.text = time.ToString("#0");

        }

        public void setCoutDownUIVisble(bool visible) {
            m_objCountDownBack.SetActive(visible);
        }

        /// <summary>
        /// The PG_EnergyEffect_HPUP object must have existed at creation, because the effect field
        /// is used directly. The energy image must also carry an Animation with an engergyUp clip.
        /// </summary>
        public void playEngergyEffect_HPUP() {
            Animation anim = m_imgTextEnergy.GetComponent<Animation>();
            AnimationClip clip = anim.GetClip("engergyUp");
            m_imgTextEnergy.GetComponent<Animation>().Play(clip.name);
            m_engergyEffect_HPUP.RestartEffect();
            m_engergyEffect_HPUP.SetActive(true);
        }

        /// <summary>
        /// Mirror of playEngergyEffect_HPUP using the engergyDown clip and the HPDOWN effect.
        /// RestartEffect runs before SetActive so the effect plays from its start each time.
        /// </summary>
        public void playEngergyEffect_HPDOWN() {
            Animation anim = m_imgTextEnergy.GetComponent<Animation>();
            AnimationClip clip = anim.GetClip("engergyDown");
            m_imgTextEnergy.GetComponent<Animation>().Play(clip.name);
            m_engergyEffect_HPDOWN.RestartEffect();
            m_engergyEffect_HPDOWN.SetActive(true);
        }
        /// <summary>
        /// Hides both energy effects whichever one played; both must have been created in OnCreate.
        /// </summary>
        public void HideEngergyEffect() {
            m_engergyEffect_HPUP.SetActive(false);
            m_engergyEffect_HPDOWN.SetActive(false);
        }
        /// <summary>
        /// Unlike showCurrentFlag, this assumes the current-flag effect was created.
        /// </summary>
        public void HideCurrentFlagUIEffect()
        {
            m_uiEffect_current.SetActive(false);
        }

        /// <summary>
        /// An index of 5 loads UI/HeadIcon/CircleHeadIcon/5 via Resources.Load; a missing sprite
        /// assigns null to the image.
        /// </summary>
        public void SetHeadIcon(int index) {
            Sprite spr = (Sprite)Resources.Load(string.Format("UI/HeadIcon/CircleHeadIcon/{0}", index), typeof(Sprite));
            m_imageHeadIcon.sprite = spr;
        }

        public void onShowInfoButtonAttack() {
            // Index is this panel's side index. SideIndex2SeatIndex turns it into the seat used to
            // index Game.PlayerList, and that player's nickname is shown in a system prompt.
            int seatIndex = GameUtil.getGameDataModule().SideIndex2SeatIndex(Index);
            GameUtil.showPromptForSystemMessage("我是" + GameUtil.getGameDataModule().Game.PlayerList[seatIndex].NickName, true);
        }

        public void onButtonAttack() {
            // Hiding the button first stops a second press from sending the selection again. The
            // message carries the seat index of the player this panel shows.
            m_buttonAttack.SetActive(false);
            //发送选择要杀的玩家的信令
            CGSelectAttackPlayer msg = new CGSelectAttackPlayer();
            msg.opponentSeatIndex = GameUtil.getGameDataModule().SideIndex2SeatIndex(Index);
            GameUtil.PostMessage(NetChannel.GC_Native, msg);
        }

        public void onButtonShowQuickChat() {//右上角对话按钮事件
            // Only the panel at Index 0 responds. On it, the button closes QuickChatViewModule if
            // it is open and opens it otherwise.
            if (Index == 0) {
                bool open = Singleton<ViewModuleManager>.getSingleton().isOpened(ViewModuleName.QuickChatViewModule);
                if (open) {
                    Singleton<ViewModuleManager>.getSingleton().closeView(ViewModuleName.QuickChatViewModule);
                }
                else {
                    Singleton<ViewModuleManager>.getSingleton().openView(ViewModuleName.QuickChatViewModule);
                }

            }
        }

        public void onButtonTrust() {
            //发送托管信令
            CGTrustAi msg = new CGTrustAi();
            // The request flips the player's current TrustAiRunning state. Only turning trust on
            // updates local state at once: socket dispatch blocking is lifted, the flag is set and
            // EventShowUntrustButton is raised. Turning it off only sends the message.
            msg.trust = !GameUtil.getGameDataModule().getSelf().TrustAiRunning;
            GameUtil.PostMessage(NetChannel.GC_Native, msg);

            if (msg.trust) {
                GameUtil.setSocketClientBlockReciveDispatch(false);
                GameUtil.getGameDataModule().getSelf().SetTrustAiRunning(msg.trust);
                GameUtil.DispatchEvent(EventID.EventShowUntrustButton, msg.trust);
            }
        }

        public void showAttackButton(bool show) {
            // The target effect is optional. When present, it is restarted before being shown so
            // it plays from the start, and it is hidden together with its object. The button
            // itself always follows show.
            if (m_selectTargetEffectUI != null) {
                if (show) {
                    //开启特效
                    m_selectTargetUIEffect.RestartEffect();
                }
                m_selectTargetUIEffect.SetActive(show);
                m_selectTargetEffectUI.SetActive(show);
            }
            m_buttonAttack.SetActive(show);
        }

        public void showCurrentFlag(bool show) {
            if (m_uiEffect_current != null) m_uiEffect_current.SetActive(show);
        }

        public void showCurrentTargetFlag(bool show) {
            // The sound plays only on a change from hidden to shown, judged by whether the target
            // effect object is active in the hierarchy, so repeated show calls stay silent.
            if (show == true && m_currentTargetFlagEffectUI.activeInHierarchy == false) {
                GameUtil.PlaySound("E01_underattack");
            }
            if (m_uiEffect_target != null) m_uiEffect_target.SetActive(show);
        }

        /// <summary>
        /// Does nothing; this panel caches the trust flag object but never toggles it.
        /// </summary>
        public void showTrustFlag(bool show) {
        }

        protected override void OnRefresh() {

        }

        protected override void OnSetData(object data) {

        }
    }
}
