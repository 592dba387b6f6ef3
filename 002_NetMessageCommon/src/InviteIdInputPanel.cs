/*
 * Reads an invite id typed into the input box. If it parses as a positive int, the panel asks the
 * hall data module to match the currently selected game config with that id. The box is emptied
 * each time the panel opens, and the panel subscribes to no events.
 */
using GameLogic;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 邀请码输入界面：输入好友的邀请码，加入他所在的自由场对局
/// </summary>
public class InviteIdInputPanel : ViewModule
{
    protected GameObject m_OK_btn;
    protected GameObject m_BackBtn;
    protected GameObject m_inviteIdInput;

    public override string OnGetModuleName()
    {
        return ViewModuleName.InviteIdInputPanel;
    }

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
        UnityEngine.Object pack = ResourcesManager.Load("UI/InviteIdInputPanel", typeof(GameObject));
        GameObject gameObject = GameObject.Instantiate(pack) as GameObject;
        Dictionary<string, GameObject> allGameObjects = ViewTools.collectAllGameObjects(gameObject);

        m_OK_btn = allGameObjects["PG_OKBtn"];
        m_inviteIdInput = allGameObjects["PG_InviteIdInputBox"];
        m_BackBtn = allGameObjects["PG_CloseBtn"];

        ViewTools.subscribeButtonEvent(m_BackBtn, this.onReturnButtonClick);
        ViewTools.subscribeButtonEvent(allGameObjects["PG_Close_Mask"], this.onReturnButtonClick);
        ViewTools.subscribeButtonEvent(m_OK_btn, this.onOKBtnClicked);

        return gameObject;
    }

    public override void OnOpen()
    {
        m_inviteIdInput.GetComponent<InputField>().text = string.Empty;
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

    /// <summary>
    /// 点击关闭按钮
    /// </summary>
    public void onReturnButtonClick()
    {
        GameUtil.PlaySound("UI/U02_anniu");
        CloseThisViewModule();
    }

    /// <summary>
    /// 点击ok按钮：按邀请码匹配当前选中的自由场
    /// </summary>
    public void onOKBtnClicked()
    {
        GameUtil.PlaySound("UI/U02_anniu");
        int inviteId;
        // Empty text, letters, a value past int range, and 0 or below all fail this check. For
        // example, "00042" parses to 42 and passes, while "-5" is refused. On failure a prompt
        // shows and the panel stays open for another try.
        if (!int.TryParse(m_inviteIdInput.GetComponent<InputField>().text, out inviteId) || inviteId <= 0)
        {
            GameUtil.showPromptForSystemMessage(GameLocalString.getStringWithoutFormat("InviteIdInvalid"));
            return;
        }
        // The panel closes before the request is sent. The game config id is whatever the hall
        // data module holds as selected at this moment; this panel does not choose it.
        CloseThisViewModule();
        HallDataModule hallDataModule = GameUtil.getHallDataModule();
        hallDataModule.SendMatchGame(hallDataModule.CurSelectedGameConfigId, inviteId);
    }
}
