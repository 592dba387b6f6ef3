/*
 * Renders one chat record as either the player's own message or another sender's, chosen by
 * comparing the sender id with the account's user id. OnRefresh sets the nickname, text, bubble
 * and head image for the matching side and hides the other side. A record carrying gift diamonds
 * replaces the message text and bubbles with a gift button. Clicking another sender's nickname
 * raises an event to open that player. Clicking the gift button requests the gift data and opens
 * the gift detail view for this record.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using UIExtend;
using NetMessageCommon;
using GameLogic;

namespace ViewModules.ViewCommon
{
    class ChatRecordItemPanel : RepeatViewItem
    {
        private GameObject m_objOtherMessage;
        private GameObject m_objOtherNickName; 
        private GameObject m_objSelfMessage;
        private GameObject m_objSelfNickName;
        private GameObject m_objGiftInfoButton;
        private GameObject m_OtherMessageImage;
        private GameObject m_SelfNickMessageImage;
        private GameObject m_OtherHeadImage;
        private GameObject m_SelfHeadImage;
        public delegate void OnRepeatViewItemClick(int index, object data);
        public OnRepeatViewItemClick m_OnClick;

        protected override void OnCreate(Dictionary<string, GameObject> allGameObjects)
        {
            m_objOtherMessage = allGameObjects["PG_OtherMessageText"];
            m_objOtherNickName = allGameObjects["PG_OhterNickNameText"];
            m_objSelfMessage = allGameObjects["PG_SelfMessageText"];
            m_objSelfNickName = allGameObjects["PG_SelfNickNameText"];
            m_objGiftInfoButton = allGameObjects["PG_GiftInfoButton"];
            m_OtherMessageImage = allGameObjects["PG_OtherMessageImage"];
            m_SelfNickMessageImage = allGameObjects["PG_SelfNickMessageImage"];
            m_OtherHeadImage = allGameObjects["PG_OtherHeadImage"];
            m_SelfHeadImage = allGameObjects["PG_SelfHeadImage"];

            ViewTools.subscribeButtonEvent(m_objOtherNickName, this.OnOtherNickNameClicked);
            ViewTools.subscribeButtonEvent(m_objGiftInfoButton, this.OnGiftInfoButtonClicked);
        }
        protected override void OnRefresh()
        {
            // With no data the item keeps whatever it showed before.
            if(Data == null)
            {
                return;        
            }            
            ChatRecordInfo info = Data as ChatRecordInfo;

            bool isSelf = info.SendUserId == GameUtil.getAccountDataModule().UserId;
            ChatDataModule cdm = GameUtil.getChatDataModule();
            string senderNickName = string.Empty;
            // A positive title id prefixes the nickname with a coloured, bracketed, localised
            // title looked up as "HonorayTitleId_" plus the id; zero or less shows the plain
            // nickname.
            if (info.SenderHonorayTitleId > 0)
            {
                string honorayTitle = GameLogic.GameLocalString.getStringWithoutFormat("HonorayTitleId_" + info.SenderHonorayTitleId);
                senderNickName = "<color=#911403>【" + honorayTitle + "】</color>" + info.SenderNickName;
            }
            else
            {
                senderNickName = info.SenderNickName;
            }
            if(isSelf)
            {
                //$自己
                m_objSelfMessage.GetComponent<Text>().text = info.MessageText;
                m_objSelfNickName.GetComponent<Text>().text = senderNickName;
                m_OtherMessageImage.SetActive(false);
                m_SelfNickMessageImage.SetActive(true);
                m_SelfHeadImage.SetActive(true);
                m_OtherHeadImage.SetActive(false);
            }
            else
            {
                //$其他人
                m_objOtherMessage.GetComponent<Text>().text = info.MessageText;
                m_objOtherNickName.GetComponent<Text>().text = senderNickName;
                m_SelfNickMessageImage.SetActive(false);
                m_OtherMessageImage.SetActive(true);
                m_SelfHeadImage.SetActive(false);
                m_OtherHeadImage.SetActive(true);
            }
            // Only one nickname label is visible; the other keeps its last text but is hidden.
            m_objOtherNickName.SetActive(!isSelf);
            m_objSelfNickName.SetActive(isSelf);

            // Gift records hide both message texts and both bubbles but keep the head image and
            // nickname chosen above.
            if(info.GiftTotalDiamond>0)
            {
                //有礼物
                m_objGiftInfoButton.SetActive(true);
                m_objOtherMessage.SetActive(false);
                m_objSelfMessage.SetActive(false);
                m_SelfNickMessageImage.SetActive(false);
                m_OtherMessageImage.SetActive(false);
            }
            else
            {
                m_objGiftInfoButton.SetActive(false);
                // Without a gift, only the message text on the sender's side is shown.
                m_objOtherMessage.SetActive(!isSelf);
                m_objSelfMessage.SetActive(isSelf);
            }
        }


        protected override void OnSetData(object data)
        {
            
        }

     

        /// <summary>
        /// Only the other-side nickname is wired to this handler in OnCreate, so the player's own
        /// nickname never raises it.
        /// </summary>
        protected void OnOtherNickNameClicked()
        { 
            ChatRecordInfo info = Data as ChatRecordInfo;
            GameUtil.DispatchEvent((int)DataModuleEvent.OPEN_OTHER_PLAYER, info.SendUserId);
        }

        protected void OnGiftInfoButtonClicked()
        {
            ChatRecordInfo info = Data as ChatRecordInfo;
            // The gift request is sent first, then the detail module is handed the same record
            // before its view is opened.
            GameUtil.getChatDataModule().SendGetGiftRequest(info.ChatGroupIndex, info.RecordIndex);
            GiftDetailPanelViewModule mGiftDetailPanelViewModule = Singleton<ViewModuleManager>.getSingleton().getViewModule<GiftDetailPanelViewModule>(ViewModuleName.GiftDetailPanelViewModule);
            mGiftDetailPanelViewModule.SetChatRecordInfo(info);
            Singleton<ViewModuleManager>.getSingleton().openView(ViewModuleName.GiftDetailPanelViewModule);
        }

        protected override void OnDestroy()
        {
        }
    }
}
