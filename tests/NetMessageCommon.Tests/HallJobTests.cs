/*
 * Drives the game client through its hall features end to end, checking both the client's data
 * modules and the server's account records. Each test registers a fresh account, can change that
 * account's server state before login, acts through panel clicks, and ends by logging out.
 * RegisterAccount waits until the registration socket has closed, so the LogIn that follows does
 * not race it. The tests rely on each other ending at the login panel, because the "Client"
 * collection shares one client and its server and runs its tests one at a time.
 */
using System;
using System.Collections.Generic;
using GameServer;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace NetMessageCommon.Tests
{
    /// <summary>
    /// xUnit does not run classes of the same collection in parallel, so these tests never overlap
    /// with others that drive the same client.
    /// </summary>
    [Collection("Client")]
    public class HallJobTests
    {
        /// <summary>
        /// The one shared client; all server access in these tests goes through its Server
        /// property.
        /// </summary>
        private readonly ClientFixture m_client;

        /// <summary>
        /// xUnit builds a new instance for each test, so this wait runs before every test, with a
        /// limit of 1200 frames.
        /// </summary>
        public HallJobTests(ClientFixture client)
        {
            m_client = client;
            Assert.True(m_client.RunUntil(() => Singleton<FiveGameApp>.getSingleton().ClientInitCompleted && ClientFixture.Active("PG_ButtonLogin"), 1200));
        }

        /// <summary>A fresh account (past the newcomer's guide, which would otherwise take the hall over after a while).</summary>
        private Account RegisterAccount(string prefix)
        {
            // Each connect waits until the last socket is closed and settled: a connect made while
            // the old one is still closing is at times never answered.
            Assert.True(m_client.RunUntil(() => !GameUtil.GetSocketClient().HasConnectServer()));
            // A few frames pass so the login panel can settle before the register request is typed
            // in.
            m_client.Do("frames 30");
            string name = ClientFixture.NewName(prefix);
            m_client.Register(name, "pw");
            // All three must hold together: the server knows the account, the login button is
            // back, and the register socket is closed. Only then can LogIn open a new connection
            // safely.
            Assert.True(m_client.RunUntil(() => m_client.Server.FindAccount(name) != null && ClientFixture.Active("PG_ButtonLogin")
                && !GameUtil.GetSocketClient().HasConnectServer()));
            Account account = m_client.Server.FindAccount(name);
            // This server-side record is written before any login, so the client receives it with
            // the login sync.
            m_client.Server.AddActionRecord(account, ActionRecordKey.FinishUnlockMainMenuStage, 1);
            return account;
        }

        private void LogIn(Account account)
        {
            m_client.Do("frames 30");
            // The password matches the one given to Register in RegisterAccount.
            m_client.LogIn(account.Info.userName, "pw");
            Assert.True(m_client.RunUntil(() => m_client.InHall(account.Info.userName)));
        }

        /// <summary>A fresh account, its server state set up before it logs in to the hall.</summary>
        private Account RegisterThenLogIn(string prefix, Action<Account> setUp)
        {
            Account account = RegisterAccount(prefix);
            // setUp runs before LogIn, so the client receives the changed server state as part of
            // the login itself.
            setUp(account);
            LogIn(account);
            return account;
        }

        /// <summary>
        /// GameObject.Find only returns active objects, so this throws if the parent panel is
        /// hidden. The index picks a row and the name is a path below that row.
        /// </summary>
        private static Text Child(string parent, int index, string name)
        {
            return GameObject.Find(parent).transform.GetChild(index).Find(name).GetComponent<Text>();
        }

        private bool Prompted(string key)
        {
            // The localized text is looked up once, then compared with the prompt on each frame.
            // The method returns false on timeout so the caller decides what to assert.
            string text = GameUtil.GetLocalString(key);
            return m_client.RunUntil(() => ClientFixture.PromptText() == text);
        }

        /// <summary>The top bar's back button closes the pushed panel; the hall's own bar comes back.</summary>
        private void Return()
        {
            m_client.Do("click PG_ReturnBtn");
            // The hall's settings button coming back is taken as proof that the pushed panel
            // closed.
            Assert.True(m_client.RunUntil(() => ClientFixture.Active("PG_UpSettingBtn")));
        }

        /// <summary>Opens the shop on the tab of that index (a tap on its button, as "click" gives one by name).</summary>
        private void OpenShopTab(int index)
        {
            m_client.Do("click PG_ShopBtn");
            // The tab buttons are picked by index, so this waits until all three exist. Otherwise
            // GetChild could run before the group is filled.
            Assert.True(m_client.RunUntil(() => ClientFixture.Active("PG_TabBtnGroup") && GameObject.Find("PG_TabBtnGroup").transform.childCount == 3));
            // Invokes the button's onClick directly, because "click" works by name and the tab
            // buttons are reached by index.
            GameObject.Find("PG_TabBtnGroup").transform.GetChild(index).GetComponent<Button>().onClick.Invoke();
            // Gives the tab switch two frames before waiting for the item panel.
            m_client.Do("frames 2");
            Assert.True(m_client.RunUntil(() => ClientFixture.Active("ShopItemPanel(Clone)")));
        }

        private void ConfirmBuy(string buyButton)
        {
            m_client.Do("click " + buyButton);
            // The purchase goes through only after the confirm dialog's OK. The test waits for
            // that button before clicking it.
            Assert.True(m_client.RunUntil(() => ClientFixture.Active("PG_ButtonOk")));
            m_client.Do("click PG_ButtonOk");
        }

        /// <summary>A GM command sent from the debug GUI's GM tab (the GUI opened by a long press on the login panel).</summary>
        private void Gm(string command, string gmParams)
        {
            // Needs the debug GUI to be open already. Callers open it with the long press inside
            // their setUp, while still on the login panel.
            m_client.Do("gui GmCommandPanel");
            m_client.Do("guitype GmCommand " + command);
            m_client.Do("guitype GmParams " + gmParams);
            m_client.Do("gui Send");
        }

        /// <summary>Logs out, then closes the debug GUI on its load-test tab.</summary>
        private void LogOutClosingDebugGui()
        {
            m_client.LogOut();
            // The load-test tab is selected before the GUI is hidden, so the GUI is left on that
            // tab.
            m_client.Do("gui LoadTestPanel");
            m_client.Do("hold PG_OpenDebugGUIButton 3");
            // The same long press toggles the GUI, so false here means it had been open and is now
            // closed.
            Assert.False(GameSetting.Instance.OpenDebugGUI);
        }

        /// <summary>A fresh account with the score the world group asks, its chat records open until that button shows.</summary>
        private Account OpenWorldChat(string prefix, string button)
        {
            // The score is set on the server before login, so the world group's requirement is
            // already met when the chat list loads.
            Account account = RegisterThenLogIn(prefix, a => a.SetAttribute(PlayerAttributeKey.Score, 10000));
            m_client.Do("click PG_ChatBtn");
            Assert.True(m_client.RunUntil(() => ClientFixture.Active("ChatGroupItemPanel(Clone)")));
            // "click" by name hits the first active group item it finds.
            m_client.Do("click ChatGroupItemPanel(Clone)");
            Assert.True(m_client.RunUntil(() => ClientFixture.Active(button)));
            return account;
        }

        [Fact]
        public void ChatRecordIsSentAndReceivedInTheWorldGroup()
        {
            Account account = OpenWorldChat("chat", "PG_SendButton");
            m_client.Do("type PG_InputField hello world");
            m_client.Do("click PG_SendButton");

            // Rows are added at the end, so the last child is the newest record.
            Transform rows = GameObject.Find("PG_RecordList").transform.Find("PG_ListContent");
            // Waits until the sent text shows in the newest row's own-message bubble. The row
            // count is checked first, so an empty list never reaches GetChild.
            Assert.True(m_client.RunUntil(() => rows.childCount > 0 && rows.GetChild(rows.childCount - 1).Find("PG_SelfNickMessageImage/PG_SelfMessageText").GetComponent<Text>().text == "hello world"));
            Assert.Equal(account.Info.nickName, rows.GetChild(rows.childCount - 1).Find("PG_SelfNickNameText").GetComponent<Text>().text);
            // List.Find returns null if the record never reached the world group's client list.
            // The next assert would then throw rather than fail cleanly.
            ChatRecordInfo record = GameUtil.getChatDataModule().GroupChatRecordInfos[GameServerService.WORLD_CHAT_GROUP_INDEX].Find(p => p.MessageText == "hello world");
            Assert.Equal(account.UserId, record.SendUserId);
            m_client.Do("click PG_CloseButton");

            // With the records closed, the tip shows the player's own plain message as it is.
            PCUpdateChatRecord update = new PCUpdateChatRecord();
            update.chatRecordInfos.Add(record);
            m_client.Server.Send(account.Context, update);
            Assert.True(m_client.RunUntil(() => ClientFixture.Active("ChatRecordTipsPanel(Clone)")));
            // The tip joins nickname and text with a colon, giving for example "nick:hello world".
            Assert.Equal(account.Info.nickName + ":hello world", GameObject.Find("ChatRecordTipsPanel(Clone)").transform.Find("PG_ChatRecordItemPanelAnchor/PG_SelfNickNameText").GetComponent<Text>().text);
            m_client.LogOut();
        }

        [Fact]
        public void ChatListElasticityComesBackAfterASend()
        {
            OpenWorldChat("els", "PG_SendButton");
            ScrollRect scroll = GameObject.Find("PG_RecordList").GetComponent<ScrollRect>();
            m_client.Do("type PG_InputField hi");
            m_client.Do("click PG_SendButton");
            // 200 frames let the list's scroll after the send run to its end before elasticity is
            // checked.
            m_client.Do("frames 200");
            // 0.1 is the value the list is expected to be back at once the send's scroll has run.
            Assert.Equal(0.1f, scroll.elasticity);
            m_client.Do("click PG_CloseButton");
            m_client.LogOut();
        }

        [Fact]
        public void GiftDetailNamesItsClaimer()
        {
            Account account = OpenWorldChat("gft", "PG_AdditionButton");
            m_client.Do("click PG_AdditionButton");
            // A gift worth 10 diamonds in total, split into 1 share.
            m_client.Do("type PG_TotalDiamondInputBox 10");
            m_client.Do("type PG_CountInputBox 1");
            m_client.Do("click PG_OKBtn");
            Assert.True(m_client.RunUntil(() => ClientFixture.Active("PG_GiftInfoButton")));
            m_client.Do("click PG_GiftInfoButton");

            // The claimer's name is asked of the server; the detail shows it once the answer is in.
            Assert.True(m_client.RunUntil(() => ClientFixture.Text("PG_NickNameText") == account.Info.nickName));
            m_client.Do("click PG_CloseButton");
            // The first close shuts the gift detail, the second the chat records.
            m_client.Do("click PG_CloseButton");
            m_client.LogOut();
        }

        [Fact]
        public void FriendRequestAcceptedMakesBothFriends()
        {
            // The target only registers. It stays logged out until it accepts, so only one client
            // session runs at a time.
            Account target = RegisterAccount("fta");
            Account requester = RegisterThenLogIn("frq", a => { });
            // Opens the target's info view by user id through the event, with no need to find the
            // target in any list.
            GameUtil.DispatchEvent(EventID.OnOpenOtherAccountInfoViewModuleRequest, target.UserId);
            Assert.True(m_client.RunUntil(() => ClientFixture.Text("PG_NickNameText") == target.Info.nickName));
            m_client.Do("click PG_AddRelationButton");
            // The request counts as sent once the target's server-side relations hold an entry for
            // the requester.
            Assert.True(m_client.RunUntil(() => target.Relations.Exists(p => p.RelationUserId == requester.UserId)));
            m_client.LogOut();

            // The same client logs back in, now as the target, to answer the request.
            LogIn(target);
            m_client.Do("click PG_ChatBtn");
            m_client.Do("click PG_RelationShipButton");
            Assert.True(m_client.RunUntil(() => ClientFixture.Active("PG_AgreeButton")));
            m_client.Do("click PG_AgreeButton");

            Assert.True(m_client.RunUntil(() => GameUtil.getAccountDataModule().IsFriend(requester.UserId)));
            // Acceptance also updates the requester's side: its relation to the target on the
            // server becomes RelationType.Add.
            Assert.Equal(RelationType.Add, requester.Relations.Find(p => p.RelationUserId == target.UserId).RelationType);
            m_client.Do("click PG_CloseButton");
            m_client.LogOut();
        }

        [Fact]
        public void RankingPanelShowsTheGoldPageAndOwnRank()
        {
            for (int i = 0; i < 6; i++)
            {
                RegisterAccount("rko");
            }
            // 1000000000 gold puts this account above all others, so it takes rank 1.
            Account account = RegisterThenLogIn("rank", a => a.SetAttribute(PlayerAttributeKey.Gold, 1000000000L));
            m_client.Do("click PG_HeroBtn");
            Assert.True(m_client.RunUntil(() => ClientFixture.Active("PG_Tab_Gold")));
            m_client.Do("click PG_Tab_Gold");

            // Waits until the sorted list has loaded and the player's own gold rank is 1, before
            // reading the rows.
            Assert.True(m_client.RunUntil(() => GameUtil.getAccountDataModule().SortedAccountList.Count >= 7 && GameUtil.getAccountDataModule().GetRank(RankingKey.Gold) == 1));
            Assert.True(m_client.RunUntil(() => Child("PG_ListContainer", 0, "PG_Value3").text == account.Info.nickName));
            Assert.Equal("1", Child("PG_ListContainer", 0, "PG_Value1").text);
            Assert.Equal("1000000000", Child("PG_ListContainer", 0, "PG_Value4").text);
            m_client.Do("click PG_NextButton");
            Assert.True(m_client.RunUntil(() => Child("PG_ListContainer", 0, "PG_Value1").text == "7"));
            // Index 6 of the sorted list is rank 7, the first row of the second page.
            AccountInfoForPublish seventh = GameUtil.getAccountDataModule().SortedAccountList[6];
            Assert.Equal(seventh.nickName, Child("PG_ListContainer", 0, "PG_Value3").text);
            // Checks that the list is ordered by gold from high to low around the page boundary.
            Assert.True(seventh.gold <= GameUtil.getAccountDataModule().SortedAccountList[5].gold);
            Return();
            m_client.LogOut();
        }

        [Fact]
        public void MailItemsAreTakenIntoTheAccount()
        {
            // The long press happens in setUp, before LogIn, while the login panel (where the
            // press works) is still shown.
            Account account = RegisterThenLogIn("mail", a => m_client.Do("hold PG_OpenDebugGUIButton 3"));
            Gm("systemMail", account.Info.userName + ";gift;for you;1;250");
            Assert.True(m_client.RunUntil(() => GameUtil.getAccountDataModule().MailInfos.Count == 1));
            m_client.Do("click PG_MailBtn");
            Assert.True(m_client.RunUntil(() => ClientFixture.Active("MailTitleListPanel(Clone)")));
            m_client.Do("click MailTitleListPanel(Clone)");
            // Opening the mail marks it read on the server; the items are taken only after that.
            Assert.True(m_client.RunUntil(() => ClientFixture.Active("PG_GetItems_Btn") && account.Mails[0].HasRead));
            m_client.Do("click PG_GetItems_Btn");

            // Gold read from the client's attributes: START_GOLD plus the mail's 250.
            Assert.True(m_client.RunUntil(() => GameUtil.getAccountDataModule().PlayerAttribute[PlayerAttributeKey.Gold] == GameServerService.START_GOLD + 250));
            Assert.True(account.Mails[0].HasGotItems);
            Assert.True(GameUtil.getAccountDataModule().MailInfos[0].HasGotItems);
            m_client.Do("click PG_CloseBtn");
            LogOutClosingDebugGui();
        }

        [Fact]
        public void SevenDayLoginRewardIsTakenOnce()
        {
            Account account = RegisterThenLogIn("mis", a => { });
            m_client.Do("click PG_Activitybtn");
            Assert.True(m_client.RunUntil(() => ClientFixture.Active("PG_GetAwardBtn")));
            // The first award button on the activity panel; this test expects it to claim mission
            // 1001.
            m_client.Do("click PG_GetAwardBtn");

            Assert.True(Prompted("ReceiveSuccess"));
            // Claiming mission 1001 adds 100 gold, so the client shows START_GOLD + 100.
            Assert.True(m_client.RunUntil(() => GameUtil.getAccountDataModule().PlayerAttribute[PlayerAttributeKey.Gold] == GameServerService.START_GOLD + 100));
            Assert.Equal(MissionStatusType.Rewarded, GameUtil.getAccountDataModule().MissionInfos.Find(p => p.MissionTemplateId == 1001).MissionStatusType);
            // Asks for the same reward again directly, not through the UI. The server refuses with
            // a failed prompt.
            GameUtil.getAccountDataModule().SendGetMissionReward(1001);
            Assert.True(Prompted("ReceiveFailed"));
            // Server gold still shows only the first claim's 100.
            Assert.Equal(GameServerService.START_GOLD + 100, account.GetAttribute(PlayerAttributeKey.Gold));
            Return();
            m_client.LogOut();
        }

        [Fact]
        public void GoldIsBoughtWithDiamondsAtTheShelfPrice()
        {
            Account account = RegisterThenLogIn("buy", a => { });
            // Tab 1 sells gold for diamonds.
            OpenShopTab(1);
            ConfirmBuy("PG_Bean_Buy_Btn");

            Assert.True(Prompted("BuyItemSuccess"));
            // The shelf price is 10 diamonds for 100 gold. Diamonds are read from the client and
            // gold from the server account.
            Assert.True(m_client.RunUntil(() => GameUtil.getAccountDataModule().PlayerAttribute[PlayerAttributeKey.Diamond] == GameServerService.START_DIAMOND - 10));
            Assert.Equal(GameServerService.START_GOLD + 100, account.GetAttribute(PlayerAttributeKey.Gold));
            Return();
            m_client.LogOut();
        }

        [Fact]
        public void UnpaidRealMoneyPurchaseShowsTheFailure()
        {
            Account account = RegisterThenLogIn("iap", a => { });
            // Tab 0 holds the real-money items. No payment is made, so the purchase must fail.
            OpenShopTab(0);
            ConfirmBuy("PG_RMB_Buy_Btn");
            Assert.True(Prompted("IapFailedUnpaid"));
            // Server diamonds stay at the start value, so a failed payment gives nothing.
            Assert.Equal(GameServerService.START_DIAMOND, account.GetAttribute(PlayerAttributeKey.Diamond));
            Return();
            m_client.LogOut();
        }

        [Fact]
        public void ShopIsClosedByTheTopBarsReturnButton()
        {
            RegisterThenLogIn("shut", a => { });
            // Past the login's account syncs, which redraw the top bar on their own.
            m_client.Do("frames 60");
            m_client.Do("click PG_ShopBtn");
            Assert.True(m_client.RunUntil(() => ClientFixture.Active("ShopItemPanel(Clone)")));
            Return();
            // The tab group is checked right after Return, so the whole shop is gone, not just
            // hidden behind the bar.
            Assert.False(ClientFixture.Active("PG_TabBtnGroup"));
            m_client.LogOut();
        }

        [Fact]
        public void PrivateCardIsSetIntoASlotFromItsCardDetail()
        {
            Account account = RegisterThenLogIn("pcd", a =>
            {
                // Item 11 is the card item the card detail later sets into a slot.
                a.Info.itemInfos.Add(new ItemInfo { ItemTemplateId = 11, PileCount = 1 });
                // Both slots opened (grade 1).
                a.Info.cardSlotInfos[0].CardSlotTemplateId = 2;
                a.Info.cardSlotInfos[1].CardSlotTemplateId = 5;
            });
            m_client.Do("click PG_PrivateHeroBtn");
            Assert.True(m_client.RunUntil(() => ClientFixture.Active("CardInHandPanel(Clone)")));
            m_client.Do("click CardInHandPanel(Clone)");
            // The card detail's use button appears once the card in hand is clicked.
            Assert.True(m_client.RunUntil(() => ClientFixture.Active("PG_SetlUseCard")));
            m_client.Do("click PG_SetlUseCard");

            // The panel redraws its slots once the account is synced: the left one holds the card.
            Assert.True(m_client.RunUntil(() => GameObject.Find("PG_CardGroup").transform.GetChild(0).GetChild(3).childCount > 0));
            // Server side: the left slot holds card template 10005.
            Assert.Equal(10005, account.Info.cardSlotInfos[0].CardTemplateIdInSlot);
            m_client.Do("click PG_ReturnBtn");
            m_client.LogOut();
        }

        [Fact]
        public void UnknownCdKeyIsRefused()
        {
            Account account = RegisterThenLogIn("cdk", a => { });
            m_client.Do("click PG_Exchangebtn");
            Assert.True(m_client.RunUntil(() => ClientFixture.Active("PG_CdKeyInput")));
            // A key the server does not know, so the exchange must be refused.
            m_client.Do("type PG_CdKeyInput NOSUCHKEY1");
            m_client.Do("click PG_OKBtn");

            Assert.True(Prompted("CdKeyFailedUnknown"));
            // A refused key leaves server gold at the start value.
            Assert.Equal(GameServerService.START_GOLD, account.GetAttribute(PlayerAttributeKey.Gold));
            m_client.Do("click PG_CloseBtn");
            m_client.LogOut();
        }

        [Fact]
        public void GmNoticeIsShownToThePlayersOnline()
        {
            // The visitor flag makes the shop raise its bind notice later. The long press opens
            // the debug GUI for the Gm calls.
            RegisterThenLogIn("gmn", a => { a.Info.isVisitor = true; m_client.Do("hold PG_OpenDebugGUIButton 3"); });
            // Fields: the UI that shows the notice, its title, then its text.
            Gm("systemNotification", "NoticeMessage;Notice;server restarts at noon");

            Assert.True(m_client.RunUntil(() => ClientFixture.Text("PG_TextContext") == "server restarts at noon"));
            Assert.Equal("Notice", ClientFixture.Text("PG_TextTitle"));

            // A notice queued behind a login-panel notice shows when the open one closes.
            Gm("systemNotification", "LoginPanelPopUpNotificationUI;Login;skipped");
            Gm("systemNotification", "NoticeMessage;Third;three");
            // The result is ignored. This just lets 60 frames pass so both queued notices reach
            // the client.
            m_client.RunUntil(() => false, 60);
            m_client.Do("click PG_ButtonClose");

            // The third notice was waiting behind the login-panel one and shows once the open
            // notice closes. The wait is up to 200 frames.
            Assert.True(m_client.RunUntil(() => ClientFixture.Text("PG_TextContext") == "three", 200));
            m_client.Do("click PG_ButtonClose");

            // The shop's notice to a visitor, raised while a gameplay tip is shown, shows once the tip's prompt closes.
            Gm("systemNotification", "GamePlayTipsUI;Tip;tip one");
            // The gameplay tip appears as a prompt, not in the notice window.
            Assert.True(m_client.RunUntil(() => ClientFixture.PromptText() == "tip one"));
            m_client.Do("click PG_ShopBtn");
            // The shop's visitor notice is held while the tip is up, then shows in the notice
            // window within 200 frames.
            Assert.True(m_client.RunUntil(() => ClientFixture.Text("PG_TextContext") == GameUtil.GetLocalString("VisitorBindPromptInShop"), 200));
            m_client.Do("click PG_ButtonClose");
            m_client.Do("click PG_ReturnBtn");
            LogOutClosingDebugGui();
        }

        [Fact]
        public void AwardIsClaimedWithTheAddress()
        {
            // Every award count is set to 1 before login, so the award panel has something to
            // claim. The check below reads RealCardSuit1.
            Account account = RegisterThenLogIn("awd", a => a.Info.awardKeyValues.ForEach(p => p.value = 1));
            m_client.Do("click PG_AwardBtn");
            Assert.True(m_client.RunUntil(() => ClientFixture.Active("PG_GoGetAward")));
            m_client.Do("click PG_GoGetAward");
            // The count reads 1 once the claim panel shows the seeded award.
            Assert.True(m_client.RunUntil(() => ClientFixture.Text("PG_Text_CountOfAward") == "1"));
            m_client.Do("type PG_InputField_Address Road 1");
            m_client.Do("type PG_InputField_FullName Ann");
            m_client.Do("type PG_InputField_CellPhone 13800138000");
            m_client.Do("click PG_GetAwardButton");

            Assert.True(Prompted("ReceiveSuccess"));
            // After the claim, the count is 0 both on the panel and in the server's RealCardSuit1
            // value.
            Assert.Equal("0", ClientFixture.Text("PG_Text_CountOfAward"));
            Assert.Equal(0, account.Info.awardKeyValues.Find(p => p.key == AwardKey.RealCardSuit1).value);
            // Two cancels close the claim panel and then the award panel.
            m_client.Do("click PG_CancelButton");
            m_client.Do("click PG_CancelButton");
            m_client.LogOut();
        }

        [Fact]
        public void CardSlotIsUpgradedAtEachGradesPrice()
        {
            Account account = RegisterThenLogIn("slot", a => { });
            m_client.Do("click PG_PrivateHeroBtn");
            Assert.True(m_client.RunUntil(() => ClientFixture.Active("PG_UpgradeButton")));
            // Next with no exclusive cards stays on the first page, where a card that comes later is shown.
            m_client.Do("click PG_NextBtn");
            // The card item is given while the panel is open, so the client learns of it through a
            // server push, not the login sync.
            m_client.Server.GiveItems(account, new List<ItemInfo> { new ItemInfo { ItemTemplateId = 11, PileCount = 1 } });
            Assert.True(m_client.RunUntil(() => GameUtil.getAccountDataModule().GetPrivateCardItemTemplates().Count == 1));
            // Example: gold falls to START_GOLD - 100 after the first grade and START_GOLD - 600
            // after the second.
            long gold = GameServerService.START_GOLD;
            foreach (int price in new[] { 100, 500 })
            {
                m_client.Do("click PG_UpgradeButton");
                // Each loop run captures its own price, so the dialog must show 100 the first time
                // and 500 the second.
                Assert.True(m_client.RunUntil(() => ClientFixture.Text("PG_TextPrice1") == price.ToString()));
                m_client.Do("click PG_ButtonOk");
                // gold is changed before RunUntil reads it, so each wait compares against the
                // total after this upgrade.
                gold -= price;
                Assert.True(m_client.RunUntil(() => GameUtil.getAccountDataModule().PlayerAttribute[PlayerAttributeKey.Gold] == gold));
            }

            // Two upgrades move slot index 1 to template 3 on the server.
            Assert.Equal(3, account.Info.cardSlotInfos.Find(p => p.CardSlotIndex == 1).CardSlotTemplateId);
            Assert.True(m_client.RunUntil(() => GameObject.Find("PG_PrivateCardGroup").transform.childCount == 1));
            m_client.Do("click PG_UpgradeButton");
            // A third upgrade is refused with the grade-full prompt.
            Assert.True(Prompted("CardSlotPanel_UpgradeFull"));
            m_client.Do("click PG_ReturnBtn");
            m_client.LogOut();
        }

        [Fact]
        public void PlayerInfoShowsTheWinStreaksAndNoBindButtonForARegisteredAccount()
        {
            // A win streak of 2 is seeded for the PlayerNpc game type before login.
            RegisterThenLogIn("info", a => a.Info.gameTypeWinStreakCountKeyValues.Find(p => p.key == (int)GameType.PlayerNpc).value = 2);
            m_client.Do("click PG_HeadIcon");
            // The expected label shows the seeded 2 next to a 0 for the other count.
            Assert.True(m_client.RunUntil(() => ClientFixture.Text("PG_WinStreak") == "单机赛2   玩家赛0"));
            // Only visitor accounts get the bind button, and this account is registered.
            Assert.False(ClientFixture.Active("PG_VisitorBindButton"));
            m_client.Do("click PG_ReturnBtn");
            m_client.LogOut();
        }

        [Fact]
        public void VisitorBindClosesItsPanelWithAPromptAndHidesTheBindButton()
        {
            // Marks the registered account as a visitor on the server, so the info panel offers
            // binding.
            RegisterThenLogIn("vis", a => a.Info.isVisitor = true);
            m_client.Do("click PG_HeadIcon");
            Assert.True(m_client.RunUntil(() => ClientFixture.Active("PG_VisitorBindButton")));
            m_client.Do("click PG_VisitorBindButton");
            Assert.True(m_client.RunUntil(() => ClientFixture.Active("PG_BindButton")));
            // A new unique user name, so binding cannot collide with an existing account.
            m_client.Do("type PG_UserNameInputField " + ClientFixture.NewName("vb"));
            m_client.Do("type PG_PasswordInputField pw");
            m_client.Do("type PG_NickNameInputField Bound");
            m_client.Do("click PG_BindButton");

            Assert.True(Prompted("VisitorBindSuccess"));
            // A successful bind closes the bind panel and removes the info panel's bind button.
            Assert.False(ClientFixture.Active("PG_BindButton"));
            Assert.False(ClientFixture.Active("PG_VisitorBindButton"));
            m_client.Do("click PG_ReturnBtn");
            m_client.LogOut();
        }
    }
}
