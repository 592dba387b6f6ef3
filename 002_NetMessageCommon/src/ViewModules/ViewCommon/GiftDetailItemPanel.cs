/*
 * Shows one gift-recipient row: a nickname and the count received. SetGiftInfo must be called
 * before a refresh. It takes the nickname from cached account info, or, when none is cached,
 * stores a placeholder and requests that account's info. OnRefresh only copies the stored values
 * to the labels, and does nothing while Data is null.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using UIExtend;
using NetMessageCommon;

namespace ViewModules.ViewCommon
{
    class GiftDetailItemPanel : RepeatViewItem
    {
        private GameObject m_objGetCount;
        private GameObject m_objNickName; 
        public delegate void OnRepeatViewItemClick(int index, object data);
        public OnRepeatViewItemClick m_OnClick;
        private string m_nickName;
        private int m_getCount;

        protected override void OnCreate(Dictionary<string, GameObject> allGameObjects)
        {
            m_objGetCount = allGameObjects["PG_CountText"];
            m_objNickName = allGameObjects["PG_NickNameText"];
        }
        protected override void OnRefresh()
        {
            if(Data == null)
            {
                return;        
            }            
            ChatRecordInfo info = Data as ChatRecordInfo;
            bool isSelf = info.SendUserId == GameUtil.getAccountDataModule().UserId;
            ChatDataModule cdm = GameUtil.getChatDataModule();

            m_objGetCount.GetComponent<Text>().text = m_getCount.ToString();
            m_objNickName.GetComponent<Text>().text = m_nickName;   
        }


        protected override void OnSetData(object data)
        {
            
        }

        public void SetGiftInfo(long userId,int getCount)
        {
            var accountInfo = GameUtil.getAccountDataModule().GetAccountInfoForPublish(userId);
            if(accountInfo != null)
            {
                m_nickName = accountInfo.nickName;
            }
            else
            {
                
                // The placeholder stays until SetGiftInfo runs again, because only that method
                // writes m_nickName.
                m_nickName = "Searching...";
                List<long> list = new List<long>();
                list.Add(userId);
                GameUtil.getAccountDataModule().SendRequestAccountInfos(list);
            }
            m_getCount = getCount;
        }

     
        protected override void OnDestroy()
        {
        }
    }
}
