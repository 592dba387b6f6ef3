/*
 * Renders one chat group row: a bracketed group name, plus the latest message with its sender and
 * time. OnSetData does all the work, reading the group's name and stored records from the chat
 * data module. OnRefresh is empty, so the row changes only when new data is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

using UIExtend;
using NetMessageCommon;

namespace ViewModules.ViewCommon
{
    class ChatGroupItemPanel : RepeatViewItem
    {
        private GameObject m_GroupTitle;
        private GameObject m_RecentMsgTime;
        private GameObject m_RecentMsg;
        public ChatGroupInfo info;
        public delegate void OnRepeatViewItemClick(int index, object data);
        public OnRepeatViewItemClick m_OnClick;

        protected override void OnCreate(Dictionary<string, GameObject> allGameObjects)
        {
            m_GroupTitle = allGameObjects["PG_GroupTitleText"];
            m_RecentMsgTime = allGameObjects["PG_RecentMsgTime"];
            m_RecentMsg = allGameObjects["PG_RecentMsg"];
        }


        protected override void OnRefresh()
        {
   
        }


        protected override void OnSetData(object data)
        {
            ChatDataModule cdm = GameUtil.getChatDataModule();
            Text groupTitle =  m_GroupTitle.GetComponent<Text>();
            groupTitle.text = "";
            info = data as ChatGroupInfo;
            // Names of up to 15 characters are shown whole; longer ones keep 15 characters plus
            // "...", so a 20-character name becomes 15 characters followed by "...】". The result
            // is then trimmed again to CHAT_GROUP_NAME_LEN_LIMIT.
            if (GameUtil.getChatDataModule().getGroupNameShowText(info).Count() <= 15)
            {
                groupTitle.text = "【" + GameUtil.getChatDataModule().getGroupNameShowText(info) + "】";
            }
            else
            {
                groupTitle.text = "【" + GameUtil.getChatDataModule().getGroupNameShowText(info).Substring(0, 15) + "...】";
            }
            groupTitle.text = StringUtil.CutOff(groupTitle.text, cdm.CHAT_GROUP_NAME_LEN_LIMIT, "...");

            //获取群的最近聊天消息
            ChatRecordInfo lastMsg = GetLastChatMessageText(info);
            if(lastMsg!=null)
            {
                string speratorString = " ： ";
                string sendFlagNickname = lastMsg.SenderNickName + speratorString;

                Text RecentMsg = m_RecentMsg.GetComponent<Text>();
                // The width left for the message is the label width minus the rendered width of
                // "nickname ： ", so the message is cut to fit beside that prefix.
                int widthLimit = (int)(RecentMsg.rectTransform.rect.width) - GameUtil.GetTextRenderWidth(sendFlagNickname,RecentMsg);

                string chatMessageText = GameUtil.CutOff(lastMsg.MessageText, RecentMsg, widthLimit);

                RecentMsg.text = "<color=#fff1cd>" + lastMsg.SenderNickName + "</color>" + speratorString + chatMessageText;

                DateTime time = TimeUtil.StringToDateTime(lastMsg.SendTime);

                // Shows the month, day, hour and minute of the send time; the year is dropped.
                m_RecentMsgTime.GetComponent<Text>().text = String.Format("{0:MM/dd/HH:mm}", time);

            }
            else
            {
                m_RecentMsg.GetComponent<Text>().text = GameUtil.GetLocalString("DonotHaveChatMsg");
                m_RecentMsgTime.GetComponent<Text>().text = string.Empty;
            }
        }

        /// <summary>
        /// Returns the last record stored for the group, or null when the group has no entry or an
        /// empty list, which makes OnSetData show the no-message text.
        /// </summary>
        private ChatRecordInfo GetLastChatMessageText(ChatGroupInfo info)
        {
            if(GameUtil.getChatDataModule().GroupChatRecordInfos.ContainsKey(info.GroupIndex))
            {
                List<ChatRecordInfo> infoList = GameUtil.getChatDataModule().GroupChatRecordInfos[info.GroupIndex];
                if(infoList.Count>0)
                {
                    ChatRecordInfo ret = infoList[infoList.Count - 1];
                    return ret;
                }
            }
            return null;
        }

        protected override void OnDestroy()
        {
        }
    }
}
