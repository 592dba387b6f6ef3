/*
 * Collects a red-packet total and a packet count from two input fields, checks them, and sends
 * them through the chat data module as a red-packet chat message. OnCreate loads and wires the
 * panel, and OnOpen re-enables and empties both fields each time the view opens. The caller sets
 * the target chat group with SetChatGroupIndex before the player confirms, because the send step
 * reads GroupIndex. The parsed values are kept in m_totalDiamond and m_count and can be read
 * through the properties. ClearInput resets them after a send.
 */
using GameLogic;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 红包输入界面
/// </summary>
public class GiftMoneyInputPanelViewModule : ViewModule
{
    protected GameObject m_OK_btn;
    protected GameObject m_BackBtn;
    protected GameObject m_totalDiamondInput;
    protected GameObject m_countInput;

    private int m_totalDiamond;
    private int m_count;

    /// <summary>
    /// Stays -1 until SetChatGroupIndex is called, and is passed unchanged to SendChat.
    /// </summary>
    private int m_groupIndex = -1;
    public int GroupIndex { get { return m_groupIndex; } }
    public int TotalDiamond { get { return m_totalDiamond; } }
    public int Count { get { return m_count; } }


    public override string OnGetModuleName()
    {
        return ViewModuleName.GiftMoneyInputPanelViewModule;
    }

    private Dictionary<string, GameObject> allGameObjects;

    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
        return;
    }

    public override void OnHandleEvent(EventObject eventObject)
    {
        return;
    }

    public override GameObject OnCreate()
    {
        UnityEngine.Object pack = ResourcesManager.Load("UI/GiftMoneyInputPanel", typeof(GameObject));
        GameObject gameObject = GameObject.Instantiate(pack) as GameObject;
        // The lookups below use named child nodes of the panel prefab, and the dictionary indexer
        // throws KeyNotFoundException if a name is missing.
        allGameObjects = ViewTools.collectAllGameObjects(gameObject);

        m_OK_btn = allGameObjects["PG_OKBtn"];
        m_totalDiamondInput = allGameObjects["PG_TotalDiamondInputBox"];
        m_countInput = allGameObjects["PG_CountInputBox"];
        m_BackBtn = allGameObjects["PG_CloseBtn"];

        ViewTools.subscribeButtonEvent(m_BackBtn, this.onReturnButtonClick);
        // The close button and the background mask share one handler, so tapping outside the panel
        // also closes it.
        ViewTools.subscribeButtonEvent(allGameObjects["PG_Close_Mask"], this.onReturnButtonClick);
        ViewTools.subscribeButtonEvent(m_OK_btn, this.onOKBtnClicked);

        return gameObject;
    }

    public override void OnOpen()
    {
        // Both inputs are emptied on every open, so values from an earlier packet never carry
        // over.
        m_totalDiamondInput.GetComponent<InputField>().enabled = true;
        m_totalDiamondInput.GetComponent<InputField>().text = string.Empty;

        m_countInput.GetComponent<InputField>().enabled = true;
        m_countInput.GetComponent<InputField>().text = string.Empty;

        Refresh();
    }

    public override void OnClose()
    {

    }

    public override void OnRefresh()
    {
    }

    public override void ClearAll()
    { }

    // ==================================================== //

    /// <summary>
    /// 点击关闭按钮
    /// </summary>
    public void onReturnButtonClick()
    {
        GameUtil.PlaySound("UI/U02_anniu");
        CloseThisViewModule();
    }

    /// <summary>
    /// 点击ok按钮
    /// </summary>
    public void onOKBtnClicked()
    {
        GameUtil.PlaySound("UI/U02_anniu");

        // Empty fields are rejected first, each with its own prompt, before any parsing.
        if (m_totalDiamondInput.GetComponent<InputField>().text.Length <= 0)
        {
            var content = GameUtil.GetLocalString("GiftMoneyMustInputTotalDiamond");
            GameUtil.showPromptForSystemMessage(content);
        }
        else if (m_countInput.GetComponent<InputField>().text.Length <= 0)
        {
            var content = GameUtil.GetLocalString("GiftMoneyMustInputCount");
            GameUtil.showPromptForSystemMessage(content);
        }
        else
        {
            // int.TryParse sets the field to 0 when parsing fails, for example on non-digits or a
            // value beyond int range, and the check below then rejects that 0 as less than one.
            int.TryParse(m_totalDiamondInput.GetComponent<InputField>().text, out m_totalDiamond);
            int.TryParse(m_countInput.GetComponent<InputField>().text, out m_count);

            if (m_totalDiamond < 1)
            {
                var content = GameLocalString.getStringWithoutFormat("GiftMoneyTotalDiamondMustMoreThanOne");
                GameUtil.showPromptForSystemMessage(content);
            }
            else if (m_count < 1)
            {
                var content = GameLocalString.getStringWithoutFormat("GiftMoneyCountMustMoreThanOne");
                GameUtil.showPromptForSystemMessage(content);
            }
            else if (m_totalDiamond < m_count)
            {
                // Every packet must get at least one diamond. A total of 10 with a count of 20
                // lands here, while 20 with 5 passes on.
                var content = GameLocalString.getStringWithoutFormat("GiftMoneyPerPackageMustMoreThanOne");
                GameUtil.showPromptForSystemMessage(content);
            }
            else if (m_totalDiamond > GameUtil.getAccountDataModule().Diamond)
            {
                // A total above the account's current Diamond balance is refused.
                var content = GameLocalString.getStringWithoutFormat("GiftMoneyOverOwn");
                GameUtil.showPromptForSystemMessage(content);
            }
            else
            {
                // The view is closed before sending. OnClose is empty, so the parsed total and
                // count can still be read afterwards.
                CloseThisViewModule();
                // Gets the registered instance of this module by name and sends its total and
                // count with an empty text. ClearInput then sets both to zero.
                GiftMoneyInputPanelViewModule giftMoneyInputPanelViewModule = Singleton<ViewModuleManager>.getSingleton().getViewModule<GiftMoneyInputPanelViewModule>(ViewModuleName.GiftMoneyInputPanelViewModule);
                GameUtil.getChatDataModule().SendChat(string.Empty, GroupIndex, giftMoneyInputPanelViewModule.TotalDiamond, giftMoneyInputPanelViewModule.Count);
                giftMoneyInputPanelViewModule.ClearInput();
            }
        }
    }

    public void SetChatGroupIndex(int groupIndex)
    {
        m_groupIndex = groupIndex;
    }

    public void ClearInput()
    {
        m_totalDiamond = 0;
        m_count = 0;
    }
}
