/*
 * Runs the mailbox: a tabbed panel that lists system or player mail, shows one mail with its
 * attached items, and lets the player write mail to another player by numeric user id. Two fields
 * drive every redraw: m_TabMenu_SelectIndex (0 system, 1 player, 2 write) and currentMode.
 * OnRefresh hides all sub-panels and then uses currentMode to pick the one to rebuild. Button
 * handlers only set these fields and call Refresh, and a MAIL_CHANGE event redraws the current
 * state. Mail is always read fresh from the account data module and identified by MailIndex, not
 * by list position.
 */
using System;
using System.Collections.Generic;
using NetMessageCommon;
using ViewModules;
using ViewModules.ViewCommon;
using UnityEngine;
using UnityEngine.UI;

class MailPanelViewModule : ViewModule
{
    private GameObject m_Close_Mask;
    private GameObject m_CloseBtn;
    private GameObject m_SystemMsg_BackImg;
    private GameObject m_SystemMsg_Btn;
    private GameObject m_PlayerMsg_BackImg;
    private GameObject m_PlayerMsg_Btn;
    private GameObject m_WriteEmail_BackImg;
    private GameObject m_WriteEmail_Btn;
    private GameObject m_MailListPanel;
    private GameObject m_MailContentPanel;
    private GameObject m_NewMailPanel;

    private GameObject m_MailTitleListGroup;
    private GameObject m_FromName;
    private GameObject m_SendTime;
    private GameObject m_MailContent_text;
    private GameObject m_Reply_Btn;
    private GameObject m_Return_Btn;
    private GameObject m_GetItems_Btn;
    private GameObject m_itemPanelListPanel;
    private GameObject m_MailTargetId;
    private GameObject m_NewMailContent;
    private GameObject m_Send_Btn;
    private GameObject m_Subject;
    private GameObject m_NoMailMsg;
    /// <summary>
    /// 0 lists system mail, 1 lists player mail and 2 is the write tab; OnOpen resets it to 0.
    /// </summary>
    private int m_TabMenu_SelectIndex;
    /// <summary>
    /// MailIndex of the mail open in the content view; reply, item claiming and the item panels all
    /// use it.
    /// </summary>
    int m_selectMailIndex;

    /// <summary>
    /// Title rows built by showMailTitleListPanel; ClearAll destroys them before every redraw, so
    /// rows never pile up.
    /// </summary>
    private List<MailTitleListPanel> m_MailTitleList = new List<MailTitleListPanel>();
    /// <summary>
    /// Item panels for the open mail; their GameObjects are removed with DestoryAllChildren, and
    /// this list only tracks them.
    /// </summary>
    private List<ItemPanel> m_itemPanelList = new List<ItemPanel>();

    private MailPanelShowMode currentMode;

    public MailPanelViewModule(){}
    public override string OnGetModuleName()
    {
        return ViewModuleName.MailPanelViewModule;
    }

    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
        // Any mail change redraws whichever tab and mode are current.
        eventSystem.subscribeEvent(EventID.MAIL_CHANGE, this);
    }

    public override void OnHandleEvent(EventObject eventObject)
    {
        switch (eventObject.m_eventId)
        {
            case EventID.MAIL_CHANGE:
                {
                    Refresh();
                    break;
                }
        }
    }

    public override GameObject OnCreate()
    {
        UnityEngine.Object mailPanelPrefab = ResourcesManager.Load("UI/MailPanel", typeof(GameObject));
        GameObject newMailPanel = (GameObject)UnityEngine.Object.Instantiate(mailPanelPrefab);
        Dictionary<string, GameObject> allcontrollers = ViewTools.collectAllGameObjects(newMailPanel);

        m_Close_Mask = allcontrollers["PG_Close_Mask"];
        m_CloseBtn = allcontrollers["PG_CloseBtn"];
        m_SystemMsg_BackImg = allcontrollers["PG_SystemMsg_BackImg"];
        m_SystemMsg_Btn = allcontrollers["PG_SystemMsg_Btn"];
        m_PlayerMsg_BackImg = allcontrollers["PG_PlayerMsg_BackImg"];
        m_PlayerMsg_Btn = allcontrollers["PG_PlayerMsg_Btn"];
        m_WriteEmail_BackImg = allcontrollers["PG_WriteEmail_BackImg"];
        m_WriteEmail_Btn = allcontrollers["PG_WriteEmail_Btn"];
        m_MailListPanel = allcontrollers["PG_MailListPanel"];
        m_MailContentPanel = allcontrollers["PG_MailContentPanel"];
        m_NewMailPanel = allcontrollers["PG_NewMailPanel"];

        m_MailTitleListGroup = allcontrollers["PG_MailTitleListGroup"];
        m_FromName = allcontrollers["PG_FromName"];
        m_SendTime = allcontrollers["PG_SendTime"];
        m_MailContent_text = allcontrollers["PG_MailContent_text"];
        m_Reply_Btn = allcontrollers["PG_Reply_Btn"];
        m_Return_Btn = allcontrollers["PG_Return_Btn"];
        m_GetItems_Btn = allcontrollers["PG_GetItems_Btn"];
        m_itemPanelListPanel = allcontrollers["PG_ItemPanelListPanel"];

        m_MailTargetId = allcontrollers["PG_MailTargetId"];
        m_Subject = allcontrollers["PG_Subject"];
        m_NewMailContent = allcontrollers["PG_NewMailContent"];
        m_Send_Btn = allcontrollers["PG_Send_Btn"];
        m_NoMailMsg = allcontrollers["PG_NoMailMsg"];

        // The background mask and the close button both close the module.
        ViewTools.subscribeButtonEvent(m_Close_Mask, onButtonClose);
        ViewTools.subscribeButtonEvent(m_CloseBtn, onButtonClose);
        ViewTools.subscribeButtonEvent(m_SystemMsg_Btn, onTabBtn1Click);
        ViewTools.subscribeButtonEvent(m_PlayerMsg_Btn, onTabBtn2Click);
        ViewTools.subscribeButtonEvent(m_WriteEmail_Btn, onTabBtn3Click);
        ViewTools.subscribeButtonEvent(m_Reply_Btn, onReplyBtnClick);
        ViewTools.subscribeButtonEvent(m_Return_Btn, onReturnBtnClick);
        ViewTools.subscribeButtonEvent(m_GetItems_Btn, onGetItemsBtnClick);
        ViewTools.subscribeButtonEvent(m_Send_Btn, onSendBtnClick);

        return newMailPanel;
    }

    public override void OnOpen()
    {
        m_TabMenu_SelectIndex = 0;
        currentMode = MailPanelShowMode.TITLE_LIST;
        Refresh();
    }

    public override void OnClose()
    {
        // Clears the title rows; only m_itemPanelListPanel is nulled, and the other control
        // references are kept.
        ClearAll();
        m_itemPanelListPanel = null;
    }

    void showMailTitleListPanel()
    {
        ClearAll();
        m_MailListPanel.SetActive(true);
		List<MailInfo> mailInfos = GameUtil.getAccountDataModule().MailInfos;
        UnityEngine.Object mailTitleListPanelPrefab = ResourcesManager.Load("UI/Component/MailTitleListPanel", typeof(GameObject));

        for (int i = 0; i < mailInfos.Count; i++)
        {
            MailInfo mailInfo = mailInfos[i];

            // Filters by tab: tab 0 skips player mail and tab 1 skips system mail. With tab 2
            // neither filter applies, so every mail is listed.
            if (m_TabMenu_SelectIndex == 0 && !mailInfo.IsSystemMail)
                continue;
            if (m_TabMenu_SelectIndex == 1 && mailInfo.IsSystemMail)
                continue;

            MailTitleListPanel titlePanel = new MailTitleListPanel();
            // Each row carries its MailIndex, which onMailTitleClicked receives back when the row
            // is clicked.
            titlePanel.Create(m_MailTitleListGroup, mailTitleListPanelPrefab,
                mailInfo.MailIndex,
                onMailTitleClicked, mailInfo.Subject);
            // Unread mail is flagged as new.
            titlePanel.setIsNewMail(!mailInfo.HasRead);

            m_MailTitleList.Add(titlePanel);
        }

        // When the filter leaves no rows, a localized no-mail message is shown instead.
        if (m_MailTitleList.Count == 0)
        {
            showNoMailMsg();
            return;
        }
    }

    /// <summary>
    /// Linear search by MailIndex; returns the first match, or null when the index is not in the
    /// account's list.
    /// </summary>
    NetMessageCommon.MailInfo getMailInfoFromIndex(int index)
    {
		List<MailInfo> mailInfos = GameUtil.getAccountDataModule().MailInfos;
        foreach (NetMessageCommon.MailInfo mailInfo in mailInfos)
        {
            if (mailInfo.MailIndex == index)
            {
                return mailInfo;
            }
        }
        return null;
    }

    void ShowMailContentPanel()
    {
        // The claim button starts hidden and appears only when the mail has attached items.
        m_MailContentPanel.SetActive(true);
        m_GetItems_Btn.SetActive(false);

        NetMessageCommon.MailInfo mailInfo = getMailInfoFromIndex(m_selectMailIndex);
        // If the selected mail is no longer present, the panel still shows, with whatever text it
        // held before.
        if (null != mailInfo)
        {
            m_FromName.GetComponent<Text>().text = mailInfo.SenderNickName;
            DateTime currentTime = TimeUtil.StringToDateTime(mailInfo.SendTime);
            // The send time is parsed from its string form and shown as year/month/day, a gap,
            // then hours:minutes.
            m_SendTime.GetComponent<Text>().text = string.Format("{0:yyyy/MM/dd    HH:mm}", currentTime);
            m_MailContent_text.GetComponent<Text>().text = mailInfo.Context;

            // Old item panels are destroyed before new ones are built, one per attached item and
            // with no click handler.
            GameUtil.DestoryAllChildren(m_itemPanelListPanel);
            m_itemPanelList.Clear();
            UnityEngine.Object itemPanelPrefab = ResourcesManager.Load("UI/Component/ItemPanel", typeof(GameObject));
            foreach (NetMessageCommon.ItemInfo itemInfo in mailInfo.ItemInfos)
            {
                ItemPanel panel = new ItemPanel();
                panel.Create(m_itemPanelListPanel, itemPanelPrefab, m_selectMailIndex, null, itemInfo);
                m_itemPanelList.Add(panel);
            }

            if (m_itemPanelList.Count > 0)
            {
                m_GetItems_Btn.SetActive(true);
                // When the items have already been claimed, the claim button stays visible but
                // disabled.
                if (mailInfo.HasGotItems)
                {
                    GameUtil.setButtonEnable(m_GetItems_Btn.GetComponent<Button>(), false);
                }
                else
                {
                    GameUtil.setButtonEnable(m_GetItems_Btn.GetComponent<Button>(), true);
                }
            }
        }
    }

    void ShowNewMailPanel()
    {
        m_NewMailPanel.SetActive(true);
    }

    void showNoMailMsg()
    {
        m_NoMailMsg.GetComponent<Text>().text = GameUtil.GetLocalString("DisNotHaveAnyMail");
        m_NoMailMsg.SetActive(true);
    }

    /// <summary>
    /// Highlights the active tab, hides all four sub-panels and the no-mail message, then rebuilds
    /// only the one currentMode selects; REPLY leaves everything hidden.
    /// </summary>
    public override void OnRefresh()
    {
        ClearAll();
        if (m_TabMenu_SelectIndex == 0)
        {
            m_SystemMsg_BackImg.SetActive(true);
            m_PlayerMsg_BackImg.SetActive(false);
            m_WriteEmail_BackImg.SetActive(false);

        }
        else if (m_TabMenu_SelectIndex == 1)
        {
            m_SystemMsg_BackImg.SetActive(false);
            m_PlayerMsg_BackImg.SetActive(true);
            m_WriteEmail_BackImg.SetActive(false);
        }
        else if (m_TabMenu_SelectIndex == 2)
        {
            m_SystemMsg_BackImg.SetActive(false);
            m_PlayerMsg_BackImg.SetActive(false);
            m_WriteEmail_BackImg.SetActive(true);
        }
        m_MailListPanel.SetActive(false);
        m_MailContentPanel.SetActive(false);
        m_NoMailMsg.SetActive(false);
        m_NewMailPanel.SetActive(false);

        switch (currentMode)
        {
            case MailPanelShowMode.TITLE_LIST:
                showMailTitleListPanel();
                break;
            case MailPanelShowMode.CONTENT:
                ShowMailContentPanel();
                break;
            case MailPanelShowMode.REPLY:
                break;
            case MailPanelShowMode.NEWMAIL:
                ShowNewMailPanel();
                break;
        }

    }

    public override void ClearAll()
    {
        // Title rows are destroyed here, but item panels are only dropped from the list.
        foreach (MailTitleListPanel panel in m_MailTitleList)
        {
            panel.Destory();
        }
        m_MailTitleList.Clear();
        m_itemPanelList.Clear();
    }

    /// <summary>
    /// Switches to the content view for the clicked mail, then passes its index to ReadMail.
    /// </summary>
    public void onMailTitleClicked(int index, object data)
    {
        GameUtil.PlaySound("UI/U02_anniu", false);
        m_selectMailIndex = index;
        currentMode = MailPanelShowMode.CONTENT;
        Refresh();
        GameUtil.getAccountDataModule().ReadMail(index);
    }

    public void onTabBtn1Click()
    {
        GameUtil.PlaySound("UI/U02_anniu", false);
        currentMode = MailPanelShowMode.TITLE_LIST;
        m_TabMenu_SelectIndex = 0;
        Refresh();
    }

    public void onTabBtn2Click()
    {
        GameUtil.PlaySound("UI/U02_anniu", false);
        currentMode = MailPanelShowMode.TITLE_LIST;
        m_TabMenu_SelectIndex = 1;
        Refresh();
    }
    public void onTabBtn3Click()
    {
        GameUtil.PlaySound("UI/U02_anniu", false);
        // The write tab uses NEWMAIL mode; the input fields keep whatever text they held before.
        currentMode = MailPanelShowMode.NEWMAIL;
        m_TabMenu_SelectIndex = 2;
        Refresh();
    }
    public void onButtonClose()
    {
        GameUtil.PlaySound("UI/U02_anniu", false);
        CloseThisViewModule();
    }

    public void onReplyBtnClick()
    {
        GameUtil.PlaySound("UI/U02_anniu", false);
        // Prefills the recipient with the sender's user id and moves to the write tab, leaving the
        // subject and body as they were.
        NetMessageCommon.MailInfo mailInfo = getMailInfoFromIndex(m_selectMailIndex);
        if (null == mailInfo)
            return;
        m_MailTargetId.GetComponent<InputField>().text = mailInfo.UserId.ToString(); 
        currentMode = MailPanelShowMode.NEWMAIL;
        m_TabMenu_SelectIndex = 2;
        Refresh();
    }
    public void onReturnBtnClick()
    {
        GameUtil.PlaySound("UI/U02_anniu", false);
        // Returns to the list for the current tab without resetting m_TabMenu_SelectIndex.
        currentMode = MailPanelShowMode.TITLE_LIST;
        Refresh();
    }
    public void onGetItemsBtnClick()
    {
        GameUtil.PlaySound("UI/U02_anniu", false);
        // Requests the attached items of the open mail by its MailIndex.
        GameUtil.getAccountDataModule().GetItemsMail(m_selectMailIndex);
    }

    public void onSendBtnClick()
    {
        GameUtil.PlaySound("UI/U02_anniu", false);

        // Checks run in order and stop at the first failure with a prompt: empty recipient,
        // recipient not matching the Number pattern, recipient too long for a user id, empty
        // subject, empty body.
        if (m_MailTargetId.GetComponent<InputField>().text.Length == 0)
        {
            GameUtil.showPromptForSystemMessage("收件人不能为空");
            return;
        }

        if (!GameLogic.InputStringValidation.ValidateContentByRegex(GameLogic.InputStringRegexName.Number, m_MailTargetId.GetComponent<InputField>().text))
        {
            GameUtil.showPromptForSystemMessage("收件人输入格式不正确");
            return;
        }

        if (!GameLogic.InputStringValidation.ValidateLenByLimitLenInAsciiLetter(m_MailTargetId.GetComponent<InputField>().text, GameLogic.InputStringLimitLen.UserId))
        {
            GameUtil.showPromptForSystemMessage("收件人长度超限制");
            return;
        }

        if (m_Subject.GetComponent<InputField>().text.Length == 0)
        {
            GameUtil.showPromptForSystemMessage("主题不能为空！");
            return;
        }

        if (m_NewMailContent.GetComponent<InputField>().text.Length == 0)
        {
            GameUtil.showPromptForSystemMessage("邮件内容不能为空");
            return;
        }

        // The recipient has passed the number and length checks before it is parsed to a long.
        long userId = Int64.Parse(m_MailTargetId.GetComponent<InputField>().text);
        string title = m_Subject.GetComponent<InputField>().text;
        string content = m_NewMailContent.GetComponent<InputField>().text;
        GameUtil.getAccountDataModule().SendMail(userId, title, content);
        // The success prompt is shown as soon as SendMail returns, and the input fields are not
        // cleared.
        GameUtil.showPromptForSystemMessage("邮件发送成功！");
    }
}
