/*
 * Shows a form for address, post code, full name and cell phone, fills it from the server's
 * address reply, and sends edits or an award claim through the account data module. OnOpen sends
 * the address request. The reply arrives as event 3060, is kept in m_msgWCRequestAddress, and
 * triggers Refresh, which copies its fields into the inputs and shows the award count. Until that
 * reply is stored, OnRefresh returns at once and the inputs keep what they held. A change reply
 * (3062) shows a prompt only on failure, while an award reply (3064) always prompts and then
 * refreshes.
 */
using UnityEngine;
using System.Collections.Generic;
using GameLogic;
using DataContract;
using DataAccess;
using Framework;

public class ChangeAddressPanelViewModule : ViewModule
{
	UnityEngine.UI.InputField m_inputFieldAddress;
	UnityEngine.UI.InputField m_inputFieldPostCode;
	UnityEngine.UI.InputField m_inputFieldFullName;
	UnityEngine.UI.InputField m_inputFieldCellPhone;
	UnityEngine.UI.Text m_textCountOfAward;
	UnityEngine.GameObject m_QQInfo;
	/// <summary>
	/// Last address reply from the server; it stays null until event 3060 delivers one, and
	/// OnRefresh checks it before filling the form.
	/// </summary>
	NetMessageCommon.WCRequestAddress m_msgWCRequestAddress;

	public override string OnGetModuleName()
	{
		return ViewModuleName.ChangeAddressPanelViewModule;
	}
	
	public override void OnSubscribeEvents(EventSystem eventSystem)
	{
		// Only these three ids reach OnHandleEvent, and its switch has one case for each.
		eventSystem.subscribeEvent(3060, this);
		eventSystem.subscribeEvent(3062, this);
		eventSystem.subscribeEvent(3064, this);
	}

	public override void OnHandleEvent(EventObject eventObject)
	{
		switch (eventObject.m_eventId)
		{
		case 3060:
			{
				m_msgWCRequestAddress = eventObject.m_eventData as NetMessageCommon.WCRequestAddress;
				Refresh();
			}
			break;

		case 3062:
			{
				NetMessageCommon.WCChangeAddress msgWCChangeAddress = eventObject.m_eventData as NetMessageCommon.WCChangeAddress;
				// A successful change shows nothing; only a failure shows its failReason, used as
				// a localization key.
				if (!msgWCChangeAddress.result)
				{
					GameUtil.showPromptForSystemMessage(GameLogic.GameLocalString.getStringWithoutFormat(msgWCChangeAddress.failReason), true);
				}
			}
			break;

		case 3064:
			{
				NetMessageCommon.WCGetAward msgWCGetAward = eventObject.m_eventData as NetMessageCommon.WCGetAward;
				// The prompt is shown for every award reply, with failReason as the key, and
				// Refresh then reloads the inputs and the award count.
				GameUtil.showPromptForSystemMessage(GameLogic.GameLocalString.getStringWithoutFormat(msgWCGetAward.failReason), true);
				Refresh();
			}
			break;
		}
	}

	public override GameObject OnCreate()
	{
        UnityEngine.Object obj = ResourcesManager.Load("UI/ChangeAddressPanel", typeof(GameObject), false);
		GameObject panelGo = GameObject.Instantiate(obj) as GameObject;
		
		Dictionary<string, GameObject> kidGameObjects = ViewTools.collectAllGameObjects(panelGo);
		// The keys must match child names in the UI/ChangeAddressPanel prefab; a missing name
		// throws KeyNotFoundException from the dictionary indexer.
		m_inputFieldAddress = kidGameObjects["PG_InputField_Address"].GetComponent<UnityEngine.UI.InputField>();
		m_inputFieldPostCode = kidGameObjects["PG_InputField_PostCode"].GetComponent<UnityEngine.UI.InputField>();
		m_inputFieldFullName = kidGameObjects["PG_InputField_FullName"].GetComponent<UnityEngine.UI.InputField>();
		m_inputFieldCellPhone = kidGameObjects["PG_InputField_CellPhone"].GetComponent<UnityEngine.UI.InputField>();
		m_textCountOfAward = kidGameObjects["PG_Text_CountOfAward"].GetComponent<UnityEngine.UI.Text>();
		m_QQInfo = kidGameObjects["PG_QQInfo"];

		// Each input is capped at its typed length from the shared InputStringLimitLen values.
		m_inputFieldAddress.characterLimit = InputStringLimitLen.Address;
		m_inputFieldPostCode.characterLimit = InputStringLimitLen.PostCode;
		m_inputFieldFullName.characterLimit = InputStringLimitLen.FullName;
		m_inputFieldCellPhone.characterLimit = InputStringLimitLen.CellPhone;

		ViewTools.subscribeButtonEvent(kidGameObjects["PG_CommitButton"], onButtonCommit);
		ViewTools.subscribeButtonEvent(kidGameObjects["PG_GetAwardButton"], onButtonAward);
		ViewTools.subscribeButtonEvent(kidGameObjects["PG_CancelButton"], onButtonCancel);
		return panelGo;
	}
	
	public override void OnOpen()
	{
		// Only sends the request; the form is filled later, when the reply arrives as event 3060.
		GameUtil.getAccountDataModule().SendRequestAddress();

	}
	
	public override void OnClose()
	{
		m_inputFieldAddress = null;
		m_inputFieldPostCode = null;
		m_inputFieldFullName = null;
		m_inputFieldCellPhone = null;
	}
	
	public void onButtonCommit()
	{
		GameUtil.PlaySound("UI/U02_anniu", false);
		// Sends the four fields exactly as they stand in the inputs.
		GameUtil.getAccountDataModule().SendChangeAddress(m_inputFieldAddress.text
		, m_inputFieldPostCode.text
		, m_inputFieldFullName.text
		, m_inputFieldCellPhone.text);
	}

	//点击领奖
	public void onButtonAward()
	{
		GameUtil.PlaySound("UI/U02_anniu", false);
		// Checks run in order: name present, phone present, phone matches the PhoneNumber regex,
		// address present. The first failure prompts and returns, so nothing is sent. Post code is
		// not checked.
		if (m_inputFieldFullName.text.Length == 0)
		{
			GameUtil.showPromptForSystemMessage(GameUtil.GetLocalString("FullNameCantBeNull"), true);
			return;
		}

		if (m_inputFieldCellPhone.text.Length == 0)
		{
			GameUtil.showPromptForSystemMessage(GameUtil.GetLocalString("PhoneNumberCantBeNull"), true);
			return;
		}
		
		if (!InputStringValidation.ValidateContentByRegex(InputStringRegexName.PhoneNumber, m_inputFieldCellPhone.text))
		{
			GameUtil.showPromptForSystemMessage(GameUtil.GetLocalString("PleaseEnterCorrectPhoneNumber"), true);
			return;
		}
		
		if (m_inputFieldAddress.text.Length == 0)
		{
			GameUtil.showPromptForSystemMessage(GameUtil.GetLocalString("AddressCantBeNull"), true);
			return;
		}	
		
		// The address is sent first, then the award for AwardKey.RealCardSuit1 is requested with 1
		// as the second argument, both in the same click.
		GameUtil.getAccountDataModule().SendChangeAddress(m_inputFieldAddress.text
		, m_inputFieldPostCode.text
		, m_inputFieldFullName.text
		, m_inputFieldCellPhone.text);
	
		GameUtil.getAccountDataModule().GetAward(NetMessageCommon.AwardKey.RealCardSuit1, 1);
	}
	
	public void onButtonCancel()
	{
		GameUtil.PlaySound("UI/U02_anniu", false);
		CloseThisViewModule();
	}
	
	public override void OnRefresh()
	{
		if (m_msgWCRequestAddress == null)
		{
			return;
		}
		SaleChannelConfig channelConfig = Singleton<SaleChannelConfig>.getSingleton();
		// m_QQInfo is hidden only when the sale channel proxy equals the SCT_TORRETOR_QQ enum name
		// or the literal SCT_TORRETOR_DEBUG; every other channel shows it.
		if ((NetMessageCommon.ShopChannelType.SCT_TORRETOR_QQ.ToString()).Equals(channelConfig.SaleChannelProxy) ||
			    "SCT_TORRETOR_DEBUG".Equals(channelConfig.SaleChannelProxy))
		{
			m_QQInfo.SetActive(false);
		}
		else
		{
            m_QQInfo.SetActive(true);
		}
		
		m_inputFieldAddress.text = m_msgWCRequestAddress.address;
		m_inputFieldPostCode.text = m_msgWCRequestAddress.postCode;
		m_inputFieldFullName.text = m_msgWCRequestAddress.fullName;
		m_inputFieldCellPhone.text = m_msgWCRequestAddress.cellPhone;
		// The award count comes from the account data module's Awards entry for RealCardSuit1, not
		// from the address reply.
		m_textCountOfAward.text = GameUtil.getAccountDataModule().Awards[NetMessageCommon.AwardKey.RealCardSuit1].ToString();
	}

	public override void ClearAll()
	{
	}
}
