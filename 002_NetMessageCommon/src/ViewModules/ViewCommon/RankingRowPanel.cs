/*
 * Fills one leaderboard row with five text columns. The account shown is read from Data once in
 * OnCreate. setIsSelfUserId and setType only store flags, and OnRefresh uses them to choose the
 * rank source, the contents of columns four and five, the stripe background and the text color.
 */
using Database;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using NetMessageCommon;
using ViewModules;
using GameService.ClientServerCommon.TemplateUtil;

namespace ViewModules.ViewCommon {
    public class RankingRowPanel : RepeatViewItem {
        private Text m_value1;
        private Text m_value2;
        private Text m_value3;
        private Text m_value4;
        private Text m_value5;

        private RankingKey currentShowType = RankingKey.Score;
        private AccountInfoForPublish accountinfo;
        private bool selfUserId;

        protected override void OnCreate(Dictionary<string, GameObject> allGameObjects) {
            m_value1 = allGameObjects["PG_Value1"].GetComponent<Text>();
            m_value2 = allGameObjects["PG_Value2"].GetComponent<Text>();
            m_value3 = allGameObjects["PG_Value3"].GetComponent<Text>();
            m_value4 = allGameObjects["PG_Value4"].GetComponent<Text>();
            m_value5 = allGameObjects["PG_Value5"].GetComponent<Text>();
            // OnSetData is empty, so the row keeps the account captured here.
            accountinfo = (AccountInfoForPublish)Data;
        }

        protected override void OnRefresh() {

            // The self row shows the player's actual rank for the current ranking type, taken from
            // the account module. Other rows show their 0-based Index plus one, so Index 0 shows
            // 1.
            if (selfUserId) {
                m_value1.text = GameUtil.getAccountDataModule().GetRank(currentShowType).ToString();
            }
            else {
                m_value1.text = (Index + 1).ToString();
            }
            m_value2.text = accountinfo.userId.ToString();
            m_value3.text = accountinfo.nickName;

            switch (currentShowType) {
                case RankingKey.Score:
                    // Score rows show the grade title from the ranking template that matches the
                    // score, followed by the score itself.
                    LocalModels.Bean.Ranking_Score gt = RankingTemplateUtil.FindGradeTemplate(accountinfo.score);
                    m_value4.text = gt.Title;
                    m_value5.text = accountinfo.score.ToString();
                    break;
                case RankingKey.Gold:
                    m_value4.text = accountinfo.gold.ToString();
                    m_value5.text = accountinfo.diamond.ToString();
                    break;
                case RankingKey.BattleWin:
                    // Win rate is wins divided by wins plus draws plus losses, floored to a whole
                    // percent. 3 wins, 1 loss and 0 draws give a total of 4 and 75% ; 2 wins out
                    // of 3 give 66%. A total of 0 shows 0% instead of dividing.
                    var totalCount = accountinfo.drawCount + accountinfo.winCount + accountinfo.lostCount;
                    var winRate = totalCount == 0 ? 0 : accountinfo.winCount / (float)totalCount;
                    m_value4.text = totalCount.ToString();
                    m_value5.text = Mathf.Floor(winRate * 100) + "% ";
                    break;
            }
            // Even rows hide the background image and odd rows show it, which gives alternating
            // stripes.
            if (Index % 2 == 0) {
                this.RootGameObject.GetComponent<Image>().enabled = false;
            }
            else {
                this.RootGameObject.GetComponent<Image>().enabled = true;
            }

            Color color1 = new Color(0.18f, 0.93f, 1.00f);
            Color color2 = new Color(0.97f, 0.97f, 0.97f);
            // The self row is tinted with color1 in all five columns; every other row uses the
            // near-white color2.
            if (selfUserId) {
                m_value1.color = color1;
                m_value2.color = color1;
                m_value3.color = color1;
                m_value4.color = color1;
                m_value5.color = color1;
            }
            else {
                m_value1.color = color2;
                m_value2.color = color2;
                m_value3.color = color2;
                m_value4.color = color2;
                m_value5.color = color2;
            }
        }

        public void setIsSelfUserId(bool isSelf) {
            this.selfUserId = isSelf;
        }
        public void setType(NetMessageCommon.RankingKey type) {
            this.currentShowType = type;
        }

        protected override void OnSetData(object data) {

        }

        protected override void OnDestroy() {
            
        }
    }
}
