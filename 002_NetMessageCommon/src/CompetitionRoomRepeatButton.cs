/*
 * Fills one competition-room entry in a repeat view from game and hall-room configuration.
 * setRoomButtonType is the entry point. It stores the id and calls ShowUI, which reads the id from
 * Data rather than from its argument, so Data must already hold a GameConfigRunTimeInfo. ShowUI
 * writes three labels: the title with sign-up cost and competition type, a prize worked out from
 * the first award rate, and the total time. OnRefresh and OnSetData do nothing, so the labels
 * change only through setRoomButtonType.
 */
using System.Collections.Generic;
using NetMessageCommon;
using UnityEngine;
using UnityEngine.UI;
using GameLogic;
using UIExtend;
using LocalModels;
using LocalModels.Bean;
using ViewModules.ViewCommon;

class CompetitionRoomRepeatButton : RepeatViewItem
{
    private GameObject m_Price_Text;
    private GameObject m_info_text1;
    private GameObject m_info_text2;

    private GameConfig_GameConfig gameConfigTemplate;
    private HallRoomConfig_HallRoomConfig hallRoomConfigTemplate;

    private int m_gameConfigId;
    protected override void OnCreate(Dictionary<string, GameObject> allGameObjects)
    {
        m_Price_Text = allGameObjects["PG_Price_Text"];
        m_info_text1 = allGameObjects["PG_info_text1"];
        m_info_text2 = allGameObjects["PG_info_text2"];
    }

    protected override void OnRefresh()
    {
        ;
    }


    private void ShowUI()
    {
        int gameConfigId = ((GameConfigRunTimeInfo)Data).gameConfigId;
        gameConfigTemplate = GameUtil.GetGameConfigTemplate(gameConfigId);
        hallRoomConfigTemplate = LocalModelManager.Instance.GetHallRoomConfig_HallRoomConfigModelInstance().GetElementById(gameConfigId);

        string key = hallRoomConfigTemplate.Title;
        int keyType = hallRoomConfigTemplate.TitleType;
        // A null or empty title leaves the price label showing whatever it held before.
        if (key != null && key.Length > 0)
        {
            string competitionTypeName = GameUtil.GetCompetitionTypeName(gameConfigTemplate.CompetitionType);

            string formatedStringTemplate = GameUtil.GetLocalString(key, gameConfigTemplate.CompetitionSignUpCostPlayerAttributeValue, competitionTypeName);
            m_Price_Text.GetComponent<Text>().text = formatedStringTemplate;
        }

        Competition_DistributionBonusOfFixedModel mCompetition_DistributionBonusOfFixedModel = LocalModelManager.Instance.GetCompetition_DistributionBonusOfFixedModelInstance();
        // Takes the first fixed-bonus row whose required player count matches this competition;
        // with no match the prize label is left untouched.
        Competition_DistributionBonusOfFixed mCompetition_DistributionBonusOfFixed = mCompetition_DistributionBonusOfFixedModel.GetAllElements().Find(p => p.CompetitionNeedPlayerCount == gameConfigTemplate.CompetitionNeedPlayerCount);

        if(mCompetition_DistributionBonusOfFixed != null)
        {
            float[] awardRates = mCompetition_DistributionBonusOfFixed.AwardRates;

            // The prize pool is sign-up cost times player count times the first rate, truncated by
            // the int cast below; for example, cost 100, 8 players and rate 0.5 give 400.
            float xfjb = gameConfigTemplate.CompetitionSignUpCostPlayerAttributeValue * gameConfigTemplate.CompetitionNeedPlayerCount * awardRates[0];

            string str = GameUtil.GetLocalString("CompetitionAwardGold",(int)xfjb);

            m_info_text1.GetComponent<Text>().text = str;
        }

        int time = gameConfigTemplate.CompetitionTotalTime;
        m_info_text2.GetComponent<Text>().text = GameUtil.GetLocalString("CompetitionNeedTime", time);
    }


    public void setRoomButtonType(int gameConfigId)
    {
        m_gameConfigId = gameConfigId;
        ShowUI();
    }


    protected override void OnSetData(object data)
    {
        
    }

    protected override void OnDestroy()
    {
    }

}
