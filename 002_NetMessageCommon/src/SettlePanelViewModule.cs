/*
 * Drives the post-game settlement panel: a game-end event supplies a WCGameEnd message whose
 * bounds, boundsSum and totalMaybe lists are merged into three dictionaries keyed by
 * PlayerAttributeKey, and OnRefresh later reads those dictionaries to fill the panel. OnCreate
 * instantiates the UI/SettlePanel prefab, caches its named child objects and wires the return and
 * charge buttons; OnRefresh depends on those cached objects. OnRefresh compares the rank template
 * for the total score before and after the round to pick one of three header layouts, reports a
 * grade change to the channel SDK, shows a draw, win or loss title, and sets the gold, diamond and
 * score figures with arrow sprites chosen by sign. The game-end event has to arrive before the
 * panel refreshes, because the refresh reads the cached message and dictionaries without checking
 * them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GameLogic;
using NetMessageCommon;
using Util;
using System;
using GameService.ClientServerCommon;
using UnityEngine.UI;
using LocalModels;
using LocalModels.LocalModel;
using LocalModels.Bean;
using DataModel;
using GameService.ClientServerCommon.TemplateUtil;

public class SettlePanelViewModule : ViewModule
{
    //结算界面消息
    private WCGameEnd m_msgGameEnd;
    //面板上的Ui组件字典
    private Dictionary<string, GameObject> allGameObjects;

    //当前位置的头像
    private GameObject m_objCurrentHead;
    //当前游戏结束可以达到的下一个位置
    private GameObject m_objNextHead;
    //头像上升箭头
    private GameObject m_objGradeUpArraw;
    //当前位置的文本描述
    private GameObject m_objLevelFromName;
    //需要升级到的下一位置的文本描述
    private GameObject m_objLevelToName;
    //当前位置头像的上标框
    private GameObject m_objHeadFromFrame;
    //需要升级到的下一位置的头像的上标框
    private GameObject m_objHeadToFrame;
    //金币数
    private GameObject m_objNumMoneyUp;
    //钻石数
    private GameObject m_objNumFoodGet;
    //积分数
    private GameObject m_objNumPointUp;
    //升级还需和升级到的节点积分差的文本控件
    private GameObject m_objPieceNumUpTo;
    //数值变化箭头（从左到右依次）
    private GameObject m_objValueChangeArrow1;
    private GameObject m_objValueChangeArrow2;
    private GameObject m_objValueChangeArrow3;
    private GameObject m_objValueChangeArrow4;
    private Text m_HeadFadeInText;
    private Text m_txtLevelFromNum;
    private Text m_txtLevelToNum;
    private Image m_HeadLevelFrom;
    private Image m_HeadLevelTo;

    /// <summary>
    /// This round's per-attribute changes, filled from the message's bounds list; OnRefresh reads
    /// its Score gain and, for a loss, its Gold and Diamond values.
    /// </summary>
    private Dictionary<PlayerAttributeKey, PlayerAttributeKeyValue> dicBounds = new Dictionary<PlayerAttributeKey, PlayerAttributeKeyValue>();
    /// <summary>
    /// Filled from boundsSum; OnRefresh reads its Gold and Diamond values only when the local
    /// player won.
    /// </summary>
    private Dictionary<PlayerAttributeKey, PlayerAttributeKeyValue> dicBoundsSum = new Dictionary<PlayerAttributeKey, PlayerAttributeKeyValue>();
    /// <summary>
    /// Filled from totalMaybe; OnRefresh takes the player's post-game total score from its Score
    /// entry.
    /// </summary>
    private Dictionary<PlayerAttributeKey, PlayerAttributeKeyValue> dicTotal = new Dictionary<PlayerAttributeKey, PlayerAttributeKeyValue>();
    public SettlePanelViewModule()
    {

    }

    /// <summary>
    /// Returns the name this module is registered under.
    /// </summary>
    public override string OnGetModuleName() {
        return ViewModuleName.SettlePanelViewModule;
    }

    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
        // Only the game-end event is handled; it refills the dictionaries that OnRefresh reads.
        eventSystem.subscribeEvent(GameEvent.SSET_GAME_END, this);
    }

    public override void OnHandleEvent(EventObject eventObject)
    {
        int eventId = eventObject.m_eventId;
        switch (eventId)
        {
            case GameEvent.SSET_GAME_END:
                // The three dictionaries are refilled from this message only, so a key it lacks
                // is absent rather than left at the previous round's figure.
                m_msgGameEnd = eventObject.m_eventData as WCGameEnd;
                dicBounds.Clear();
                dicBoundsSum.Clear();
                dicTotal.Clear();

                foreach (PlayerAttributeKeyValue kvp in m_msgGameEnd.bounds)
                {
                    if (dicBounds.ContainsKey(kvp.key))
                    {
                        // A key repeated within the message keeps the first entry, updated to the
                        // last value.
                        dicBounds[kvp.key].value = kvp.value;
                    }
                    else
                    {
                        dicBounds.Add(kvp.key, kvp);
                    }
                }

                // Same first-entry, last-value merge as bounds. Because the stored entry is the
                // message's own object, a later duplicate key overwrites the value on that object.
                foreach (PlayerAttributeKeyValue kvp in m_msgGameEnd.boundsSum)
                {
                    if (dicBoundsSum.ContainsKey(kvp.key))
                    {
                        dicBoundsSum[kvp.key].value = kvp.value;
                    }
                    else
                    {
                        dicBoundsSum.Add(kvp.key, kvp);
                    }
                }

                foreach (PlayerAttributeKeyValue kvp in m_msgGameEnd.totalMaybe)
                {
                    if (dicTotal.ContainsKey(kvp.key))
                    {
                        dicTotal[kvp.key].value = kvp.value;
                    }
                    else
                    {
                        dicTotal.Add(kvp.key, kvp);
                    }
                }
                break;
        }
    }

    public override GameObject OnCreate()
    {
        // Every lookup below uses the dictionary indexer, so a prefab that lacks any of these
        // child names throws KeyNotFoundException during creation.
        UnityEngine.Object objPrata = ResourcesManager.Load("UI/SettlePanel", typeof(GameObject), false);
        GameObject objGlobalPanel = MonoBehaviour.Instantiate(objPrata) as GameObject;
        allGameObjects = ViewTools.collectAllGameObjects(objGlobalPanel);

        m_objCurrentHead = allGameObjects["PG_HeadLevelFrom"];
        m_objNextHead = allGameObjects["PG_HeadLevelTo"];
        m_objGradeUpArraw = allGameObjects["PG_LevelUpArrow"];
        m_objLevelFromName = allGameObjects["PG_LevelFromName"];
        m_objLevelToName = allGameObjects["PG_LevelToName"];
        m_objHeadFromFrame = allGameObjects["PG_HeadFromFrame"];
        m_objHeadToFrame = allGameObjects["PG_HeadToFrame"];
        m_objNumMoneyUp = allGameObjects["PG_NumMoneyUp"];
        m_objNumFoodGet = allGameObjects["PG_NumFoodGet"];
        m_objNumPointUp = allGameObjects["PG_NumPointUp"];
        m_objPieceNumUpTo = allGameObjects["PG_PieceNumUpTo"];
        m_objValueChangeArrow1 = allGameObjects["PG_ValueUpArrow1"];
        m_objValueChangeArrow2 = allGameObjects["PG_ValueUpArrow2"];
        m_objValueChangeArrow3 = allGameObjects["PG_ValueUpArrow3"];
        m_objValueChangeArrow4 = allGameObjects["PG_ValueUpArrow4"];
        // The Image on the same PG_HeadLevelFrom object is cached so SetFromHeadIcon can swap its
        // sprite.
        m_HeadLevelFrom = allGameObjects["PG_HeadLevelFrom"].GetComponent<Image>();
        m_HeadLevelTo = allGameObjects["PG_HeadLevelTo"].GetComponent<Image>();
        // This one Text holds the header message in all three OnRefresh layouts: points still
        // needed, grade reached, or the position up or down notice.
        m_HeadFadeInText = allGameObjects["PG_NeedPointToLevelUp"].GetComponent<Text>();
        m_txtLevelFromNum = allGameObjects["PG_LevelFromNum"].GetComponent<Text>();
        m_txtLevelToNum = allGameObjects["PG_LevelToNum"].GetComponent<Text>();
        ViewTools.subscribeButtonEvent(allGameObjects["PG_ReturnButton"], onReturnButtonClick, true);
        ViewTools.subscribeButtonEvent(allGameObjects["PG_ChargeButton"], onChargeButtonClick, true);

        return objGlobalPanel;
    }

    /// <summary>
    /// Refresh runs before the effect is hidden, and the effect is looked up through
    /// UIEffectManager only when the panel's collected objects include that name.
    /// </summary>
    public override void OnOpen() {
        Refresh();
        if(allGameObjects.ContainsKey("PG_GiveGoldUIEffect")) {
            UIEffectManager.GetUIEffect("PG_GiveGoldUIEffect").SetActive(false);
        }
    }

    public override void OnClose() {
    }

    /// <summary>
    /// Returns the ScoreMin of the first template, in enumeration order, whose ScoreMin is above
    /// curScore. For example, with ScoreMins 0, 100 and 300 and curScore 150 it returns 300. If no
    /// template is higher, it returns the first template's ScoreMin. The list must hold at least
    /// one element, since curLowest is dereferenced at the end.
    /// </summary>
    private long getNextGradeLowestScore(long curScore)
    {
        LocalModels.Bean.Ranking_Score curLowest = null;
        Ranking_ScoreModel scoreModel = LocalModelManager.Instance.GetRanking_ScoreModelInstance();
        IEnumerable<Ranking_Score> scoreList = scoreModel.GetAllElements();
        foreach (Ranking_Score score in scoreList)
        {
            if (null == curLowest)
            {
                curLowest = score;
            }
            if (curScore < score.ScoreMin)
            {
                curLowest = score;
                break;
            }
        }
        return curLowest.ScoreMin;
    }

    /// <summary>
    /// Prefixes "+" to positive values only: 5 becomes "+5", 0 stays "0", and -3 keeps its own sign
    /// as "-3".
    /// </summary>
    string plusSign(long value) {
        if(value > 0) {
            return "+" + value.ToString();
        }
        return value.ToString();
    }

    public override void OnRefresh() {

        //先全部隐藏
        allGameObjects["PG_TitleBackEffect_Win"].SetActive(false);
        allGameObjects["PG_TitleBackImg_Lose"].SetActive(false);
        allGameObjects["PG_TitleBackImg_Draw"].SetActive(false);
       
        // Match games stop once the three titles are hidden, so none of the figures are touched.
        // Every other game type requires dicTotal to hold Score, because the indexer just below
        // throws otherwise.
        if (GameUtil.getGameDataModule().GameType == NetMessageCommon.GameType.GameType_Match)
        {
            return;
        }
        //玩家本局游戏结束后的总积分
        long playerTotalScoreAfterEnd = dicTotal[PlayerAttributeKey.Score].value;
        //本局获得的积分
        long playerScoreBefore;
        // A missing Score in bounds counts as a zero gain. Subtracting the gain from the post-game
        // total gives the pre-round total, for example 1200 - 150 = 1050, and the grade template
        // is looked up for both totals.
        if (dicBounds.ContainsKey(PlayerAttributeKey.Score))
        {
            playerScoreBefore = dicBounds[PlayerAttributeKey.Score].value;
        }
        else
        {
            playerScoreBefore = 0;
        }        

        //玩家本局游戏结束后的身份
        Ranking_Score playerGradeAfterEnd = RankingTemplateUtil.FindGradeTemplate(playerTotalScoreAfterEnd);
        //玩家本局游戏结束后的位置
        long playerPositionIndexAfterEnd = playerGradeAfterEnd.Grade;
        //玩家本局游戏结束后的节点（晋级线以前）
        long playerPositionIndexBeforeProAfterEnd = playerGradeAfterEnd.Position;
        //玩家本局开始前的总积分
        long playerScoreAfterEnd = playerTotalScoreAfterEnd - playerScoreBefore;
        //玩家本局开始前的身份
        Ranking_Score playerGradeBeforeEnd = RankingTemplateUtil.FindGradeTemplate(playerScoreAfterEnd);
        //玩家本局开始前的节点（晋级线以前）
        long playerPositionIndexBeforeProBeforeEnd = playerGradeBeforeEnd.Position;
        //玩家本局开始前的位置
        long playerPositionIndexBeforeEnd = playerGradeBeforeEnd.Grade;

        //如果玩家身份没有升迁
        if (playerPositionIndexBeforeEnd == playerPositionIndexAfterEnd)
        {
            //请添加XX分升至该身份
            string levelBeforeEnd = LocalModelManager.Instance.GetLocalString_ChineseSimpleModelInstance().GetElementById("NeedXScoreToGradeUp").Value;
            // The text shows the distance to the next threshold above the current total. For
            // example, a total of 1200 with a next ScoreMin of 1500 displays 300.
            long lowestScoreGradeUp = getNextGradeLowestScore(playerTotalScoreAfterEnd);
            m_HeadFadeInText.text = string.Format(levelBeforeEnd, lowestScoreGradeUp - playerTotalScoreAfterEnd);
            //设置当前位置的头像素材
            SetFromHeadIcon(playerGradeBeforeEnd.HeadIconId);
            //设置当前位置在升级线上下的的索引值
            m_txtLevelFromNum.text = playerPositionIndexAfterEnd.ToString();
            //设置当前位置在升级线上下的的文本描述
            m_objLevelFromName.GetComponent<Text>().text = playerGradeAfterEnd.Title;
            //根据是否是升级线以上的身份设计位置
            m_objHeadFromFrame.GetComponent<RectTransform>().anchoredPosition = new Vector2(1, -112);
            //隐藏需要升级到的下一位置的头像框
            m_objHeadToFrame.SetActive(false);
            //隐藏头像上升的箭头
            m_objGradeUpArraw.SetActive(false);
        }
        else //如果玩家身份升迁
        {
            //如果没有上升晋级线且身份升级
            if(playerPositionIndexBeforeProAfterEnd == playerPositionIndexBeforeProBeforeEnd)
            {
                //请添加恭喜您身份升级至XX
                string levelAfterEnd = LocalModelManager.Instance.GetLocalString_ChineseSimpleModelInstance().GetElementById("GradeUpTo").Value;
                // Grade changed but Position did not, so there is still a single head and the
                // message is formatted with the new grade number.
                m_HeadFadeInText.text = string.Format(levelAfterEnd, playerPositionIndexAfterEnd);
                //设置当前位置的头像素材
                SetFromHeadIcon(playerGradeAfterEnd.HeadIconId);
                //设置当前位置在升级线上下的的索引值
                m_txtLevelFromNum.text = playerPositionIndexAfterEnd.ToString();
                //设置当前位置在升级线上下的的文本描述
                m_objLevelFromName.GetComponent<Text>().text = playerGradeAfterEnd.Title;
                //根据是否是升级线以上的身份设计位置
                m_objHeadFromFrame.GetComponent<RectTransform>().anchoredPosition = new Vector2(1, -112);
                //隐藏需要升级到的下一位置的头像框
                m_objHeadToFrame.SetActive(false);
                //隐藏头像上升的箭头
                m_objGradeUpArraw.SetActive(false);
            }
            else //如果上升了晋级线
            {
                // Position changed. The direction of the change picks the string key, and the
                // panel switches to the two-head layout showing the old and new templates.
                string levelAfterEnd = string.Empty;
                //请添加恭喜您身份升级至XX
                if (playerPositionIndexBeforeProAfterEnd > playerPositionIndexBeforeProBeforeEnd)
                {
                    levelAfterEnd = "CongratuationToPositionUp";
                }
                else //请添加很遗憾您身份没有上升，是否过去玩玩
                {
                    levelAfterEnd = "SorryToPositionDown";
                }
                string levelString = LocalModelManager.Instance.GetLocalString_ChineseSimpleModelInstance().GetElementById(levelAfterEnd).Value;
                m_HeadFadeInText.text = levelString;
                //设置当前位置的头像素材
                SetFromHeadIcon(playerGradeBeforeEnd.HeadIconId);
                //设置需要升级到的下一位置的头像素材
                SetToHeadIcon(playerGradeAfterEnd.HeadIconId);
                //设置当前位置的文本描述
                m_objLevelFromName.GetComponent<Text>().text = playerGradeBeforeEnd.Title;
                //设置需要升级到的下一位置的文本描述
                m_objLevelToName.GetComponent<Text>().text = playerGradeAfterEnd.Title;

                // The from and to numbers are the grades before and after the round. The two
                // single-head branches show only the post-round grade.
                m_txtLevelFromNum.text = playerPositionIndexBeforeEnd.ToString();
                m_txtLevelToNum.text = playerPositionIndexAfterEnd.ToString();
                //根据是否是升级线以上的身份设计位置
                m_objHeadFromFrame.GetComponent<RectTransform>().anchoredPosition = new Vector2(-152, -112);
                //显示需要升级到的下一位置的头像框
                m_objHeadToFrame.SetActive(true);
                //显示头像上升的箭头
                m_objGradeUpArraw.SetActive(true);
                allGameObjects["PG_PositonUpEffect"].SetActive(true);
            }

            //渠道统计上报玩家升级信息
            AccountDataModule accountDataModule = GameUtil.getAccountDataModule();
            // The report is sent only on a grade change, only when the account's sale channel
            // proxy equals this enum's name, and only when the configured proxy is not the debug
            // value.
            if (ShopChannelType.SCT_TORRETOR_WANG_YOU_QU.ToString().Equals(accountDataModule.SaleChannelProxy))
            {
                SaleChannelConfig gc = Singleton<SaleChannelConfig>.getSingleton();
                if (!"SCT_TORRETOR_DEBUG".Equals(gc.SaleChannelProxy))
                {
                    // The grade and gold come from the account data module, not from this message.
                    // Gold is cast to int for the SDK call.
                    LJSDK.Instance.setExtData(
                    "levelUp",
                    accountDataModule.UserId.ToString(),
                    accountDataModule.UserName,
                    accountDataModule.CurGradeTemplate.Grade,
                    1,
                    "全服1区",
                    (int)accountDataModule.PlayerAttribute[PlayerAttributeKey.Gold],
                    0,
                    "无帮派",
                    "extra");

                }
            }
        }

        Player player = GameUtil.getGameDataModule().getSelf();
        // A winnerSeatIndex of -1 marks a draw, which shows zero gold and diamond. Any other seat
        // is compared with the local player's SeatIndex to choose between win and loss.
        if (m_msgGameEnd.winnerSeatIndex == -1) //流局
        {
            allGameObjects["PG_TitleBackImg_Draw"].SetActive(true);
            UniteSettlePlayerAttributeKey(false, 0, 0);

        }
        else if (m_msgGameEnd.winnerSeatIndex != -1 && m_msgGameEnd.winnerSeatIndex == player.SeatIndex) //胜利
        {
            allGameObjects["PG_TitleBackEffect_Win"].SetActive(true);
            // A win shows the Gold and Diamond from boundsSum, and both keys must be present.
            UniteSettlePlayerAttributeKey(true, dicBoundsSum[PlayerAttributeKey.Gold].value,
                dicBoundsSum[PlayerAttributeKey.Diamond].value);
        }
        else //失败
        {
            allGameObjects["PG_TitleBackImg_Lose"].SetActive(true);
            // A loss shows the Gold and Diamond from this round's bounds, and both keys must be
            // present.
            UniteSettlePlayerAttributeKey(false, dicBounds[PlayerAttributeKey.Gold].value,
                dicBounds[PlayerAttributeKey.Diamond].value);
        }

        // The score gain read above, so a missing one shows as zero.
        m_objNumPointUp.GetComponent<Text>().text = plusSign(playerScoreBefore);
        // Arrow 3 is the score column. Arrows 1 and 2 are set inside UniteSettlePlayerAttributeKey
        // for gold and diamond.
        SetValueChangeArraw(m_objValueChangeArrow3.GetComponent<Image>(), playerScoreBefore);
    }

    /// <summary>
    /// Writes the signed gold and diamond figures and gives each its up, down or unchanged arrow.
    /// The bool argument is not read here.
    /// </summary>
    public void UniteSettlePlayerAttributeKey(bool powerSwitch, long playerAttributeKey_Gold_Value, long playerAttributeKey_Diamond_Value)
    {
            m_objNumMoneyUp.GetComponent<Text>().text = plusSign(playerAttributeKey_Gold_Value);
            m_objNumFoodGet.GetComponent<Text>().text = plusSign(playerAttributeKey_Diamond_Value);
            SetValueChangeArraw(m_objValueChangeArrow1.GetComponent<Image>(), playerAttributeKey_Gold_Value);
            SetValueChangeArraw(m_objValueChangeArrow2.GetComponent<Image>(), playerAttributeKey_Diamond_Value);
    }

    public override void ClearAll() {
    }

    public void onReturnButtonClick()
    {
        // The panel closes before SettlementDataModule is asked to show the next item.
        GameUtil.PlaySound("UI/U02_anniu", false);
        CloseThisViewModule();

        SettlementDataModule module = Singleton<DataModuleManager>.getSingleton().getDataModule<SettlementDataModule>(DataModuleName.SettlementDataModule);
        module.ShowNext();
    }

    public void onChargeButtonClick()
    {
        GameUtil.PlaySound("UI/U02_anniu", false);
        // After closing, the hall panel is opened, and then the charge event is dispatched with
        // the diamond money type.
        CloseThisViewModule();
        Singleton<ViewModuleManager>.getSingleton().openView(ViewModuleName.HallPanelViewModule);
        GameUtil.DispatchEvent(GameEvent.GLOBAL_CHARGE_WAY, (int)GlobalMoneyType.GlobalMoneyType_Diamond);
    }

    //设置头像Image的方法
    public void SetFromHeadIcon(int index)
    {
        // Loads the sprite named by the template's HeadIconId from Resources. Resources.Load
        // returns null for a missing path, which would leave the image with no sprite.
        Sprite tmpIconUrl = (Sprite)Resources.Load(string.Format("UI/HeadIcon/{0}", index), typeof(Sprite));
        m_HeadLevelFrom.sprite = tmpIconUrl;
    }

    //设置头像Image的方法
    public void SetToHeadIcon(int index)
    {
        Sprite tmpIconUrl = (Sprite)Resources.Load(string.Format("UI/HeadIcon/{0}", index), typeof(Sprite));
        m_HeadLevelTo.sprite = tmpIconUrl;
    }

    /// <summary>
    /// The sign alone picks the sprite. For example, -20 loads ValueDown, 0 loads ValueNotChange
    /// and 15 loads ValueUp, all from UI/SettlePanel.
    /// </summary>
    public void SetValueChangeArraw(Image arrawImage, long changeValue) {
        string fileName = string.Empty;
        if(changeValue > 0) {
            fileName = "ValueUp";
        } else if(changeValue < 0) {
            fileName = "ValueDown";
        } else {
            fileName = "ValueNotChange";
        }
        Sprite tmpIconUrl = (Sprite)Resources.Load(string.Format("UI/SettlePanel/{0}", fileName), typeof(Sprite));
        arrawImage.sprite = tmpIconUrl;
    }

}
