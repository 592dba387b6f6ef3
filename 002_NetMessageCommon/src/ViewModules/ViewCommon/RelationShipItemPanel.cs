/*
 * Shows one relation entry in a repeated list, and the data set through SetData must be a
 * RelationInfo whose nickname fills the label. Only entries of type BeRequestAdded get a localized
 * suffix and visible agree and disagree buttons. Those buttons send the relation user id, together
 * with true or false, to the account data module. The button handlers read the m_info that
 * OnSetData keeps, so data has to be set before either button is clicked.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using NetMessageCommon;
using GameLogic;
using UnityEngine.Events;
using UIExtend;
using LocalModels;
using LocalModels.Bean;

namespace ViewModules.ViewCommon
{
    class RelationShipItemPanel : RepeatViewItem
    {
        public delegate void OnRepeatViewItemClick(int index, object data);

        RelationInfo m_info;
        GameObject m_NickName;
        protected GameObject m_gameObjectAgreeButton;
        protected GameObject m_gameObjectDisagreeButton;

        public OnRepeatViewItemClick m_OnClick;

        public RelationShipItemPanel()
        {

        }

        protected override void OnCreate(Dictionary<string, GameObject> allGameObjects)
        {
            m_NickName = allGameObjects["PG_NickNameText"];
            m_gameObjectAgreeButton = allGameObjects["PG_AgreeButton"];
            m_gameObjectDisagreeButton = allGameObjects["PG_DisagreeButton"];
            ViewTools.subscribeButtonEvent(m_gameObjectAgreeButton, OnAgreeButtonClicked);
            ViewTools.subscribeButtonEvent(m_gameObjectDisagreeButton, OnDisagreeButtonClicked);
        }

        protected override void OnRefresh()
        {
            
        }

        protected override void OnSetData(object data)
        {
            Text nickName = m_NickName.GetComponent<Text>();
            // The as cast yields null for any other type, and the next line reads it, so the data
            // passed in must be a RelationInfo.
            m_info = data as RelationInfo;
            nickName.text = m_info.RelationUserNickName;
            // Both branches set both buttons, so an entry that is reused for a different relation
            // type always ends up showing the buttons that match it.
            if (m_info.RelationType == RelationType.BeRequestAdded)
            {
                nickName.text += GameLogic.GameLocalString.getStringWithoutFormat("RelationShipRequestAdd");
                m_gameObjectAgreeButton.SetActive(true);
                m_gameObjectDisagreeButton.SetActive(true);
            }
            else
            {
                m_gameObjectAgreeButton.SetActive(false);
                m_gameObjectDisagreeButton.SetActive(false);
            }
            
        }

        /// <summary>
        /// Agree and disagree differ only in the boolean sent along with the same user id.
        /// </summary>
        public void OnAgreeButtonClicked()
        {
            AccountDataModule accountDataModule = GameUtil.getAccountDataModule();
            accountDataModule.SendAddRelationInfoResponse(m_info.RelationUserId, true);
        }

        public void OnDisagreeButtonClicked()
        {
            AccountDataModule accountDataModule = GameUtil.getAccountDataModule();
            accountDataModule.SendAddRelationInfoResponse(m_info.RelationUserId, false);
        }

        protected override void OnDestroy()
        {
            
        }

    }

}
