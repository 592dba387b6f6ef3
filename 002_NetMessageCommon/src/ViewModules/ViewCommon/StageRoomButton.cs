/*
 * A stage button in a hall room list. Data is a GameConfigRunTimeInfo whose gameConfigId selects
 * the hall room template holding a bright and a dim picture. Refresh shows the bright picture when
 * the stage is cleared and the dim one otherwise, and shows a frame when the next stage can be
 * entered. The cleared mark appears only when the stage is cleared and the next one cannot be
 * entered. The two setters only store flags, so a refresh must follow them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using ViewModules.ViewCommon;
using NetMessageCommon;
using GameLogic;
using GameService.ClientServerCommon.TemplateUtil;
using LocalModels;
using LocalModels.Bean;


namespace ViewModules.ViewCommon
{
    public class StageRoomButton : RepeatViewItem
    {
        GameObject m_Stage_Cleared;
        GameObject m_Stage_NotClear;
        GameObject m_NextStageFrame;
        GameObject m_ClearedMark;
        bool m_cleared;
        bool m_nextCanEnter;
        public StageRoomButton()
        {

        }
        protected override void OnCreate(Dictionary<string, GameObject> allGameObjects)
        {
            m_Stage_Cleared = allGameObjects["PG_Stage_Cleared"];
            m_Stage_NotClear = allGameObjects["PG_Stage_NotClear"];
            m_NextStageFrame = allGameObjects["PG_NextStageFrame"];
            m_ClearedMark = allGameObjects["PG_ClearedMark"];
        }
        protected override void OnRefresh()
        {
            GameConfigRunTimeInfo config = (GameConfigRunTimeInfo)Data;         
            HallRoomConfig_HallRoomConfig hallRoomConfig = LocalModelManager.Instance.GetHallRoomConfig_HallRoomConfigModelInstance().GetElementById(config.gameConfigId);
            GameConfig_GameConfig gameConfig = GameUtil.GetGameConfigTemplate(config.gameConfigId);
            Sprite hightLightSprite = (Sprite)ResourcesManager.Load(hallRoomConfig.ShowPicture, typeof(Sprite), false);
            Sprite lowLightSprite = (Sprite)ResourcesManager.Load(hallRoomConfig.ShowPictureDisable, typeof(Sprite), false);
            // Both images get their sprite on each refresh, and the cleared flag only decides
            // which of them is active.
            m_Stage_Cleared.GetComponent<Image>().sprite = hightLightSprite;
            m_Stage_NotClear.GetComponent<Image>().sprite = lowLightSprite;
            if (m_cleared)
            {
                m_Stage_Cleared.SetActive(true);
                m_Stage_NotClear.SetActive(false);
            }
            else
            {
                m_Stage_Cleared.SetActive(false);
                m_Stage_NotClear.SetActive(true);
            }

            
            if (m_nextCanEnter)
            {
                m_NextStageFrame.SetActive(true);
            }
            else
            {
                m_NextStageFrame.SetActive(false);
            }

            // Cleared with the next stage locked shows the mark. Cleared with the next stage open
            // shows only the frame. Not cleared never shows the mark.
            if (m_cleared && (!m_nextCanEnter))
            {
                m_ClearedMark.SetActive(true);
            }
            else
            {
                m_ClearedMark.SetActive(false);
            }
        }
        /// <summary>
        /// Creation refreshes before these setters can be called, so a new button first shows as
        /// not cleared and without the frame.
        /// </summary>
        public void setStageStatus(bool cleared)
        {
            m_cleared = cleared;
        }
        public void setNextCanEnter(bool canEnter)
        {
            m_nextCanEnter = canEnter;
        }

        protected override void OnSetData(object data)
        {
            
        }
        protected override void OnDestroy()
        {
            
        }
    }

}
