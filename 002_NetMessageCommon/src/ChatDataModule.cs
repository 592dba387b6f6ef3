/*
 * Holds the client's chat groups and each group's chat records in memory, updates them from server
 * events, and posts chat requests on the CHAT channel. When LoadTestUnitId is -1, the socket and
 * account come from GameUtil; otherwise they come from the load-test unit with that id, so one
 * class serves both the real player and simulated units. A group update merges groups by
 * GroupIndex, stores each group's last record, re-sorts the groups and marks the list as
 * initialised. A record update merges records by RecordIndex, sorts that group's records, sets its
 * last record and re-sorts the groups.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Security.Cryptography;
using NetMessageCommon;

public class ChatDataModule : DataModule
{
    ////////////////////////////////////////////////
    public readonly int CHAT_RECORD_LEN_LIMIT				= 60;
    public readonly int CHAT_GROUP_NAME_LEN_LIMIT			= 25;
	public readonly int CHAT_GROUP_NAME_ON_RECORD_PANEL_LEN_LIMIT = 30;

	////////////////////////////////////////////////
	int m_loadTestUnitId = -1;
	
	////////////////////////////////////////////////
    List<ChatGroupInfo> m_chatGroupInfos = new List<ChatGroupInfo>();
	/// <summary>
	/// Set only by a PC_UPDATE_CHAT_GROUP event and never cleared here; once it is true,
	/// InitChatGroupInfo stops requesting groups.
	/// </summary>
	bool m_hasInitChatGroupInfo = false;
    /// <summary>
    /// Keyed by group index. AddChatRecord keeps RecordIndex unique within each list, but a list is
    /// ordered by RecordIndex only after SortChatRecords has run on that group.
    /// </summary>
    Dictionary<int, List<ChatRecordInfo>> m_groupChatRecordInfos = new Dictionary<int, List<ChatRecordInfo>>();

	////////////////////////////////////////////////
	SocketClient SocketClient
	{
		// Resolved again on every access, so changing LoadTestUnitId redirects every later send
		// without rebuilding the module.
		get
		{
			if(LoadTestUnitId == -1)
			{
				SocketClient socketClient = GameUtil.GetSocketClient();
				
				return socketClient;
			}
			else
			{
				return  LoadTestUtil.GetLoadTestUnit(LoadTestUnitId).SocketClient;
			}
		}
	}
	
	AccountDataModule AccountDataModule
	{
		// Uses the same -1 switch as SocketClient and supplies the user id for SendGetChatGroup.
		get
		{
			if(LoadTestUnitId == -1 )
			{
				return (AccountDataModule)GameUtil.getAccountDataModule();
			}
			else
			{
				return LoadTestUtil.GetLoadTestUnit(LoadTestUnitId).GetAccountDataModule();
			}
		}
	}

	public int LoadTestUnitId
	{
		get
		{
			return m_loadTestUnitId;
		}
		set
		{
			m_loadTestUnitId = value;
		}
	}

    public List<ChatGroupInfo> ChatGroupInfos
    {
        // Returns the live list, so a caller that changes it also changes what SortChatGroup and
        // the lookups see.
        get{ return m_chatGroupInfos; }
    }

	public bool HasInitChatGroupInfo
	{
		get{ return m_hasInitChatGroupInfo; }
	}

    public Dictionary<int, List<ChatRecordInfo>> GroupChatRecordInfos
    {
        get { return m_groupChatRecordInfos; }
    }


	public override string OnGetModuleName() 
	{
		return DataModuleName.ChatDataModule;
	}

	public override void OnSubscribeEvents(EventSystem eventSystem) 
	{
		eventSystem.subscribeEvent( (int)EventId.WC_NEW_CHAT_GROUP, this );
		eventSystem.subscribeEvent((int)EventId.PC_UPDATE_CHAT_GROUP, this);
        eventSystem.subscribeEvent((int)EventId.PC_UPDATE_CHAT_RECORD, this);
	}

	public override void OnHandleEvent(EventObject eventObject) 
	{
        int eventId = eventObject.m_eventId;
        switch (eventId)
        {
            case (int)EventId.WC_NEW_CHAT_GROUP:
				{
					WCNewChatGroup newChatGroup = eventObject.m_eventData as WCNewChatGroup;
					// Only a failure is handled here: its reason is shown as a system prompt, and
					// a success stores nothing.
					if(!newChatGroup.result)
					{
						GameUtil.showPromptForSystemMessage(newChatGroup.failReason, false);
					}
				}
                break;
			case (int)EventId.PC_UPDATE_CHAT_GROUP:
				{
					// Set before the payload is read, so even an update with no groups counts as
					// initialised.
					m_hasInitChatGroupInfo = true;
                    PCUpdateChatGroup pcUpdateChatGroup = eventObject.m_eventData as PCUpdateChatGroup;
                    foreach (ChatGroupInfo chatGroupInfo in pcUpdateChatGroup.chatGroupInfos)
                    {
                        // An existing group with the same GroupIndex is removed and the new one
                        // appended, so the list order is arbitrary until SortChatGroup runs. If a
                        // GroupIndex repeats within one update, the later entry wins.
                        ChatGroupInfo oldChatGroupInfo = m_chatGroupInfos.Find(p => p.GroupIndex == chatGroupInfo.GroupIndex);
                        if (oldChatGroupInfo != null)
                        {
                            m_chatGroupInfos.Remove(oldChatGroupInfo);
                            m_chatGroupInfos.Add(chatGroupInfo);
                        }
                        else
                        {
                            m_chatGroupInfos.Add(chatGroupInfo);
                        }
                    }

                    foreach (ChatGroupInfo chatGroupInfo in pcUpdateChatGroup.chatGroupInfos)
                    {
                        // Each group's last record is also merged into the record store, so the
                        // group's record list and its preview agree.
                        if (chatGroupInfo.lastChatRecordInfo != null)
                        {
							AddChatRecord(chatGroupInfo.lastChatRecordInfo);
                        }

                    }

					SortChatGroup();

					// Tells the load-test controller this unit has its groups and may send a chat
					// record; the same call is made for the real player with id -1.
					Singleton<LoadTestController>.getSingleton().StartLoadTestAction(LoadTestStep.SendChatRecord, LoadTestUnitId);
				}
                break;
            case (int)EventId.PC_UPDATE_CHAT_RECORD:
                {
                    PCUpdateChatRecord pcUpdateChatRecord = eventObject.m_eventData as PCUpdateChatRecord;
                    foreach (ChatRecordInfo chatRecordInfo in pcUpdateChatRecord.chatRecordInfos)
                    {
                        AddChatRecord(chatRecordInfo);
                    }

                    if (pcUpdateChatRecord.chatRecordInfos.Count > 0)
                    {
                        // Only the first record's group is sorted and updated, so the code treats
                        // one update as holding records of a single group.
                        int chatGroupIndex = pcUpdateChatRecord.chatRecordInfos[0].ChatGroupIndex;
						// The dictionary key is present here because AddChatRecord has just
						// created it; SortChatRecords would throw without it.
						SortChatRecords(chatGroupIndex);

						ChatGroupInfo chatGroup = GetChatGroup(chatGroupIndex);
						if(chatGroup != null)
						{
						// The last element of the message becomes the preview. It is not the
						// highest RecordIndex after sorting: for a message holding records 7, 9,
						// 8, the preview is 8.
						chatGroup.lastChatRecordInfo = pcUpdateChatRecord.chatRecordInfos[pcUpdateChatRecord.chatRecordInfos.Count - 1];
						}
						
						SortChatGroup();
                    }
                }
                break;
        }
    }

	/// <summary>
	/// Creates the group's list on that group's first record. A record whose RecordIndex is already
	/// present replaces the old one in place; for example, an edited record 5 overwrites the stored
	/// 5 instead of adding a second entry.
	/// </summary>
	void AddChatRecord(ChatRecordInfo info)
	{
        List<ChatRecordInfo> chatRecords;
        if (!m_groupChatRecordInfos.ContainsKey(info.ChatGroupIndex))
        {
            chatRecords = new List<ChatRecordInfo>();
            m_groupChatRecordInfos.Add(info.ChatGroupIndex, chatRecords);
        }
        else
        {
            chatRecords = m_groupChatRecordInfos[info.ChatGroupIndex];
        }

        int recordIndex = chatRecords.FindIndex(p => p.RecordIndex == info.RecordIndex);
        if (recordIndex == -1)
        {
            chatRecords.Add(info);
        }
        else
        {
            chatRecords[recordIndex] = info;
        }
	}

	public int GetWorldGroupIndex()
	{
		// Needs a world group to be present. With none, Find returns null and reading GroupIndex
		// throws.
		var info = ChatGroupInfos.Find(p => p.ChatGroupType == ChatGroupType.CGT_WORLD);
		return info.GroupIndex;
	}

    /// <summary>
    /// Pins the world group at index 0, then orders the rest newest first by activity time. That
    /// time is the last record's SendTime, or CreateTime when a group has no record: a group
    /// created at 11:00 with no messages goes ahead of one whose last message was sent at 10:00.
    /// </summary>
    void SortChatGroup()
    {
		var worldInfo = ChatGroupInfos.Find(p => p.ChatGroupType == ChatGroupType.CGT_WORLD);

		if(worldInfo != null)
		{
			ChatGroupInfos.Remove(worldInfo);
			ChatGroupInfos.Insert(0, worldInfo);
		}


        bool hasResort = false;
        // Starting at 1 when a world group exists keeps it out of the exchange sort, so it stays
        // first.
        for (int i = (worldInfo != null ? 1 : 0); i < ChatGroupInfos.Count - 1; ++i)
        {
            for (int j = i + 1; j < ChatGroupInfos.Count; ++j)
            {
                ChatGroupInfo chatGroupInfo1 = ChatGroupInfos[i];
                ChatGroupInfo chatGroupInfo2 = ChatGroupInfos[j];

                bool needResort = false;
                if (chatGroupInfo1.lastChatRecordInfo != null && chatGroupInfo2.lastChatRecordInfo != null)
                {
                    // CompareTo below zero means group i is older than group j, so the two swap to
                    // put the more recent one earlier.
                    if (chatGroupInfo1.lastChatRecordInfo.SendTime.CompareTo(chatGroupInfo2.lastChatRecordInfo.SendTime) < 0)
                    {
                        needResort = true;
                    }
                }
                else if (chatGroupInfo1.lastChatRecordInfo == null && chatGroupInfo2.lastChatRecordInfo != null)
                {
                    if (chatGroupInfo1.CreateTime.CompareTo(chatGroupInfo2.lastChatRecordInfo.SendTime) < 0)
                    {
                        needResort = true;
                    }
                }
                else if (chatGroupInfo1.lastChatRecordInfo != null && chatGroupInfo2.lastChatRecordInfo == null)
                {
                    if (chatGroupInfo1.lastChatRecordInfo.SendTime.CompareTo(chatGroupInfo2.CreateTime) < 0)
                    {
                        needResort = true;
                    }
                }
                else if (chatGroupInfo1.lastChatRecordInfo == null && chatGroupInfo2.lastChatRecordInfo == null)
                {
                    if (chatGroupInfo1.CreateTime.CompareTo(chatGroupInfo2.CreateTime) < 0)
                    {
                        needResort = true;
                    }
                }

                if (needResort)
                {
                    ChatGroupInfos[i] = chatGroupInfo2;
                    ChatGroupInfos[j] = chatGroupInfo1;
                    hasResort = true;
                }

            }
        }

        // The panel event fires only when a swap happened; moving the world group to the front
        // does not fire it on its own.
        if (hasResort)
        {
            GameUtil.DispatchEvent(EventId.P_UPDATE_CHAT_GROUPS_PANEL, null);
        }

    }

    public ChatGroupInfo GetChatGroup(int groupIndex)
    {
        // Returns null when no group has this index, so callers must check.
        int chatGroupIndex = ChatGroupInfos.FindIndex(p => p.GroupIndex == groupIndex);
        if (chatGroupIndex == -1)
        {
            return null;
        }

        return ChatGroupInfos [chatGroupIndex];
    }

    /// <summary>
    /// Sorts ascending by RecordIndex in place with an exchange sort. The group must already have
    /// an entry in the dictionary, or the indexer throws KeyNotFoundException.
    /// </summary>
    void SortChatRecords(int chatGroupIndex)
    {
        List<ChatRecordInfo> chatRecordInfos = m_groupChatRecordInfos[chatGroupIndex];
        for (int i = 0; i < chatRecordInfos.Count - 1; ++i)
        {
            for (int j = i + 1; j < chatRecordInfos.Count; ++j)
            {
                ChatRecordInfo chatRecordInfo1 = chatRecordInfos[i];
                ChatRecordInfo chatRecordInfo2 = chatRecordInfos[j];
                if (chatRecordInfo1.RecordIndex > chatRecordInfo2.RecordIndex)
                {
                    chatRecordInfos[j] = chatRecordInfo1;
                    chatRecordInfos[i] = chatRecordInfo2;

                }
            }
        }
    }

	public ChatGroupInfo GetChatGroupByUserIds(List<long> userIds)
	{
        // Only one-by-one and freedom groups are checked, so a world group never matches; the
        // result is null when nothing matches.
        ChatGroupInfo chatGroupInfo = ChatGroupInfos.Find(p => (p.ChatGroupType == ChatGroupType.CGT_OneByOne || p.ChatGroupType == ChatGroupType.CGT_FREEDOM) && IsSameMembersInGroup(p, userIds));

		return chatGroupInfo;
	}

	bool IsSameMembersInGroup(ChatGroupInfo gi, List<long> userIds)
	{
		// Equal counts plus each group member found in userIds; order does not matter, so members
		// [3,5] match [5,3].
		if(gi.UserIdList.Count != userIds.Count)
		{
			return false;
		}
		
		foreach(long userId in gi.UserIdList)
		{
            int index = userIds.FindIndex(p => p == userId);
			if(index == -1)
			{
				return false;
			}
		}

		return true;
	}

	public void SendGetChatGroup()
	{
		CWGetChatGroup n = new CWGetChatGroup();
		
		n.userId = AccountDataModule.UserId;
		
		SocketClient.PostMessage(NetChannel.CHAT, n);
	}

    /// <summary>
    /// A currentRecordIndex of 0 sends nothing. Otherwise it asks for wantToCount records going
    /// back from currentRecordIndex, 10 by default.
    /// </summary>
    public void SendGetChatRecord(int chatGroupIndex, int currentRecordIndex, string reason, int wantToCount = 10)
    {
        if (currentRecordIndex == 0)
        {
            return;
        }

        CWGetBackwardChatRecordHistory n = new CWGetBackwardChatRecordHistory();

        n.chatGroupIndex = chatGroupIndex;
        n.currentRecordIndex = currentRecordIndex;
        n.backwardCount = wantToCount;

        SocketClient.PostMessage(NetChannel.CHAT, n);
    }

	public void SendNewChatGroup(ChatGroupType chatGroupType, List<long> userIds)
	{
		var n = new CWNewChatGroup();

		n.chatGroupType = chatGroupType;
		// userIds are copied into the message's own list, so later changes to the caller's list do
		// not reach the request.
		n.userIds.AddRange(userIds);
		
		SocketClient.PostMessage(NetChannel.CHAT, n);
	}

	/// <summary>
	/// Builds a valid text record with gift method CGGMT_UNASSIGN_USER. Fields not set here, such
	/// as RecordIndex and SendTime, keep their defaults.
	/// </summary>
	public void SendPrivateChat(string messageText, int chatGroupIndex, int giftTotalDiamond, int giftCount)
	{
		var n = new CWSendChatRecord();

		ChatRecordInfo chatRecordInfo = new ChatRecordInfo();

		chatRecordInfo.ChatMessageType = ChatMessageType.CMT_TEXT;
		chatRecordInfo.ChatMessageStatus = ChatMessageStatus.CMS_VALID;
		chatRecordInfo.ChatGiftGiveMethodType = ChatGiftGiveMethodType.CGGMT_UNASSIGN_USER;

		chatRecordInfo.MessageText = messageText;
		chatRecordInfo.ChatGroupIndex = chatGroupIndex;
		chatRecordInfo.GiftTotalDiamond = giftTotalDiamond;
		chatRecordInfo.GiftCount = giftCount;

		n.chatRecordInfo = chatRecordInfo;

		SocketClient.PostMessage(NetChannel.CHAT, n);
	}

	public void SendPublicChat(string messageText, ChatGroupType chatGroupType, int giftTotalDiamond, int giftCount)
    {
        ChatGroupInfo chatGroup = null;
        // Only the world type resolves a group, so any other public type sends nothing. The group
        // index comes from the first world group in the list.
        if(chatGroupType == ChatGroupType.CGT_WORLD)
        {
            chatGroup = this.ChatGroupInfos.Find(p => p.ChatGroupType == chatGroupType);
        }

		if(chatGroup != null)
		{
			var n = new CWSendChatRecord();
			
			ChatRecordInfo chatRecordInfo = new ChatRecordInfo();
			
			chatRecordInfo.ChatMessageType = ChatMessageType.CMT_TEXT;
			chatRecordInfo.ChatMessageStatus = ChatMessageStatus.CMS_VALID;
			chatRecordInfo.ChatGiftGiveMethodType = ChatGiftGiveMethodType.CGGMT_UNASSIGN_USER;
			
			chatRecordInfo.MessageText = messageText;
			chatRecordInfo.ChatGroupIndex = chatGroup.GroupIndex;
			chatRecordInfo.GiftTotalDiamond = giftTotalDiamond;
			chatRecordInfo.GiftCount = giftCount;
			
			n.chatRecordInfo = chatRecordInfo;
			
			SocketClient.PostMessage(NetChannel.CHAT, n);
		}
    }

	/// <summary>
	/// Routes one-by-one and freedom groups to SendPrivateChat and every other type to
	/// SendPublicChat. An unknown group index sends nothing.
	/// </summary>
	public void SendChat(string messageText, int chatGroupIndex, int giftTotalGold, int giftCount)
	{
        ChatGroupInfo chatGroupInfo = ChatGroupInfos.Find(p => p.GroupIndex == chatGroupIndex);
		if(chatGroupInfo != null)
		{
			if(chatGroupInfo.ChatGroupType == NetMessageCommon.ChatGroupType.CGT_OneByOne || chatGroupInfo.ChatGroupType == NetMessageCommon.ChatGroupType.CGT_FREEDOM)
			{
				SendPrivateChat(messageText, chatGroupIndex, giftTotalGold, giftCount);
			}
			else
			{
				SendPublicChat(messageText, chatGroupInfo.ChatGroupType, giftTotalGold, giftCount);
			}
		}

	}

	public void InitChatGroupInfo()
	{
		// The flag changes only when the reply arrives, so repeated calls before then each send a
		// request.
		if(m_hasInitChatGroupInfo == false)
		{
			this.SendGetChatGroup();
		}
	}

    public string getGroupNameShowText(ChatGroupInfo info)
    {
        string showText = string.Empty;
        // The world group shows a localised name. Other groups join member nicknames with commas,
        // for example ["a","b"] gives "a,b", and an empty list gives an empty string.
        if (info.ChatGroupType == ChatGroupType.CGT_WORLD)
        {
            showText = GameUtil.GetLocalString("ChatChannelWorld");
        }
        else
        {
            string s = string.Empty;
            foreach (string name in info.NickNameList)
            {
                s += name + ",";
            }
            showText = s.TrimEnd(',');
        }

        return showText;
    }

	public void SendJoinChatGroup(int chatGroupIndex, long userId)
	{
        CWJoinChatGroup n = new CWJoinChatGroup();
		n.chatGroupIndex = chatGroupIndex;
        n.userId = userId;

        SocketClient.PostMessage(NetChannel.CHAT, n);
	}

	public void SendQuitChatGroup(int chatGroupIndex, long requestUserId)
	{
		// The group is dropped locally and the panel refreshed before the request goes out, so the
		// UI does not wait for the server.
		ChatGroupInfos.RemoveAll(p => p.GroupIndex == chatGroupIndex);
		ViewModule vm = Singleton<ViewModuleManager>.getSingleton().getViewModule<ChatGroupsPanelViewModule>(ViewModuleName.ChatGroupsPanelViewModule);
		vm.Refresh();

		CWQuitChatGroup n = new CWQuitChatGroup();
        n.chatGroupIndex = chatGroupIndex;
        n.requestUserId = requestUserId;

        SocketClient.PostMessage(NetChannel.CHAT, n);
	}

    public void SendGetGiftRequest(int chatGroupIndex, int chatRecordIndex)
    {
        // Identifies the record by its group index plus record index, the same pair AddChatRecord
        // uses to keep records unique.
        CWGetGiftRequest n = new CWGetGiftRequest();
        n.chatGroupIndex = chatGroupIndex;
        n.chatRecordIndex = chatRecordIndex;

        SocketClient.PostMessage(NetChannel.CHAT, n);
    }
}
