/*
 * Generic confirm dialog that lays out its buttons, backgrounds and price fields by message type.
 * showMessageBox stores the text, prices, payload and callbacks, then opens the dialog unless the
 * player's own seat is under AI control. With a Block type it also pauses socket dispatch, and
 * OnClose resumes it. The Ok and Cancel handlers call the stored callback with the user data and
 * payload, then close. Three events close the dialog from outside: the switch to the result state,
 * an explicit close request and a return-to-game message.
 */
using System.Collections.Generic;
using RedBlackTree;
using NetMessageCommon;
using GameLogic;
using UnityEngine;
using UnityEngine.UI;

public class ConfirmBoxViewModule : ViewModule
{
    //用户输入的数据
    protected ConfirmDelegateData m_userData;

    //消息类型
    protected NetMessageCommon.AskMessegeType m_msgType;

	protected NetMessageCommon.MessageBlockType m_blockType;

    /// <summary>
    /// Both callbacks receive the ConfirmDelegateData holding the message type and the optional
    /// payload given to showMessageBox.
    /// </summary>
    public delegate void DelegateButtonOk(ConfirmDelegateData userData,object data);
    public delegate void DelegateButtonCancel(ConfirmDelegateData userData,object data);

    //确定按钮的回调函数
    protected DelegateButtonOk m_delegateButtonOk = null;

    //取消按钮的回调函数
    protected DelegateButtonCancel m_delegateButtonCancel = null;

    protected GameObject m_panelRoot;
    protected GameObject m_MaskClose;

    protected Text m_textMessage;
    protected Text m_textPrice1;
    protected Text m_textPrice2;

    private Dictionary<string, GameObject> allGameObjects;

    /// <summary>
    /// Shown as plain integers in the two price fields; both default to 0.
    /// </summary>
    protected int m_price1;
    protected int m_price2;

    public string Message
    {
        get { return m_message; }
    }

    public object Data
    {
		get { return m_data; }
    }

    protected string m_message;
	private object m_data;

    /// <summary>
    /// The callback runs before the close, so it can still read Message and Data.
    /// </summary>
    public void onButtonOkClicked()
    {
        if (m_delegateButtonOk != null)
		{
			m_delegateButtonOk (m_userData,Data);
		}
		CloseThisViewModule();
    }

    /// <summary>
    /// This handler is also bound to the Knew button and the mask, so those close through the
    /// cancel callback as well.
    /// </summary>
    public void onButtonCancelClicked()
	{
        if (m_delegateButtonCancel != null)
		{
			m_delegateButtonCancel (m_userData,Data);
		}
        CloseThisViewModule();
    }

	/// <summary>
	/// Shows the message box.
	/// </summary>
	/// <param name="stringTF">String tf.</param>
	/// <param name="msgType">Message type.</param>
	/// <param name="blockType">Block type.</param>
	/// <param name="price1">Price1.</param>
	/// <param name="price2">Price2.</param>
	/// <param name="delegateOk">Delegate ok.</param>
	/// <param name="delegateCancel">Delegate cancel.</param>
	/// <param name="notForGame">If set to <c>true</c> not for game.</param>
	/// <param name="data"> data.</param>
	/// <param name="IsMask">If set to <c>true</c> is mask.</param>
    public void showMessageBox(StringTF stringTF, NetMessageCommon.AskMessegeType msgType, NetMessageCommon.MessageBlockType blockType = NetMessageCommon.MessageBlockType.Block,
		int price1 = 0, int price2 = 0, DelegateButtonOk delegateOk = null,DelegateButtonCancel delegateCancel = null,bool notForGame = false  , object data = null , bool IsMask = false)
    {
        // Each call overwrites the text, prices and payload, and creates a new user data object,
        // replacing those of the previous box.
        m_message = GameLogic.GameLocalString.getStringFromStringTF(stringTF);
        m_userData = new ConfirmDelegateData();
		m_userData.MsgType = msgType;
        m_msgType = msgType;
		m_blockType = blockType;
        m_price1 = price1;
        m_price2 = price2;
		m_data = data;

        // A null argument leaves the stored callback as it was. OnClose resets both callbacks to
        // null, so after a close an omitted callback means the button only closes the dialog.
        if(delegateOk != null)
        {
            // Clearing first makes the combination equal to delegateOk alone, not a chain with an
            // earlier callback.
            m_delegateButtonOk = null;
            m_delegateButtonOk = m_delegateButtonOk + delegateOk;
        }
        if(delegateCancel != null)
        {
            m_delegateButtonCancel = null;
            m_delegateButtonCancel = m_delegateButtonCancel + delegateCancel;
        }
        
        // allGameObjects is filled only in OnCreate, so the mask lookup needs the dialog to have
        // been created.
        if(IsMask)
        {
            OpenThisViewModule();
            allGameObjects["PG_MaskClose"].SetActive(true);
        }
        
		// Out-of-game boxes open at once and skip both the AI check and the dispatch block.
		if (notForGame) 
		{
			OpenThisViewModule ();
			return;
		}
		// While the AI plays for the player the box is not shown at all and dispatch is not
		// blocked. Outside a game there is no own seat, so the box opens.
		GameLogic.Game game = GameUtil.getGameDataModule ().Game;
		// Example: in a seated game where TrustAiRunning is true, nothing opens and dispatch is
		// not paused, yet the fields and callbacks above are already stored.
		if (game == null || game.PlayerList.Count == 0 || !GameUtil.getGameDataModule ().getSelf ().TrustAiRunning)
		{
			OpenThisViewModule ();
			// Only the Block type pauses dispatch; OnClose undoes it for the same type.
			if (m_blockType == MessageBlockType.Block) 
			{
				GameUtil.setSocketClientBlockReciveDispatch (true);
			}
		}
    }



    public override GameObject OnCreate()
    {
        // An existing root is reused, but OnClose nulls it, so a reopen after a close instantiates
        // the prefab again.
        if (m_panelRoot == null)
        {
            m_panelRoot = GameObject.Instantiate(ResourcesManager.Load("UI/ConfirmBoxPanel",typeof(GameObject),false)) as GameObject;
			
		}
        allGameObjects = ViewTools.collectAllGameObjects(m_panelRoot);
        ViewTools.subscribeButtonEvent(allGameObjects["PG_ButtonOk"],onButtonOkClicked);
        ViewTools.subscribeButtonEvent(allGameObjects["PG_ButtonCancel"],onButtonCancelClicked);
        ViewTools.subscribeButtonEvent(allGameObjects["PG_ButtonKnew"],onButtonCancelClicked);
        ViewTools.subscribeButtonEvent(allGameObjects["PG_MaskClose"],onButtonCancelClicked);
        
        
        
        m_textMessage = allGameObjects["PG_TextMessage"].GetComponent<Text>();
        m_textPrice1 = allGameObjects["PG_TextPrice1"].GetComponent<Text>();
        m_textPrice2 = allGameObjects["PG_TextPrice2"].GetComponent<Text>();
        return m_panelRoot;
    }

    public override void OnOpen()
    {
        Refresh();
    }

    public override void OnClose()
    {
        m_panelRoot = null;
        m_textMessage = null;
        m_delegateButtonOk = null;
        m_delegateButtonCancel = null;
        m_MaskClose = null;

		// Resumes the socket dispatch that showMessageBox paused for a blocking box.
		if (m_blockType == NetMessageCommon.MessageBlockType.Block)
		{
			GameUtil.setSocketClientBlockReciveDispatch (false);
		}
    }

    public override string OnGetModuleName()
    {
        return ViewModuleName.ConfirmBoxViewModule;
    }

    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
		eventSystem.subscribeEvent((int)EventId.gameStateChangeTo_CSH_STATE_RESULT, this);
		eventSystem.subscribeEvent((int)EventId.CloseConfirmBoxViewModule, this);
		eventSystem.subscribeEvent((int)EventId.receiveMsgOfReturnToGame, this);
	}

    public override void OnHandleEvent(EventObject eventObject)
    {
        switch (eventObject.m_eventId)
        {
			case EventId.gameStateChangeTo_CSH_STATE_RESULT:
			{
				// The payload is cast directly to bool, and only true closes the box.
				bool isResult = (bool)eventObject.m_eventData;
				if (isResult)
				{
					CloseThisViewModule();
				}
				break;
			}

			case EventId.CloseConfirmBoxViewModule:
			{
				CloseThisViewModule();
				break;
			}
			
			case EventId.receiveMsgOfReturnToGame:
			{
				CloseThisViewModule();
				break;
			}
        }
     }

    public override void OnRefresh()
    {
        // Every variant piece is hidden first so no layout carries over from an earlier message
        // type. Each case below then turns on its own set.
        m_textMessage.text = m_message;
        m_textPrice1.text = m_price1.ToString();
        m_textPrice2.text = m_price2.ToString();
        
        allGameObjects["PG_Price1Back"].SetActive(false);
        allGameObjects["PG_Price2Back"].SetActive(false);
        allGameObjects["PG_NormalBack"].SetActive(false);
        allGameObjects["PG_SmallBack"].SetActive(false);
        allGameObjects["PG_ButtonOk"].SetActive(false);
        allGameObjects["PG_ButtonCancel"].SetActive(false);
        allGameObjects["PG_ButtonKnew"].SetActive(false);
        
        switch (m_msgType)
        {
            case AskMessegeType.Normal:
                allGameObjects["PG_ButtonOk"].SetActive(true);
                allGameObjects["PG_ButtonCancel"].SetActive(true);
                allGameObjects["PG_NormalBack"].SetActive(true);
                allGameObjects["PG_TextMessage"].GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 34f);
                break;
            // Example: OnePrice shows Ok, Cancel, the normal background and the first price,
            // placed at y -2.
            case AskMessegeType.OnePrice:
                allGameObjects["PG_ButtonOk"].SetActive(true);
                allGameObjects["PG_ButtonCancel"].SetActive(true);
                allGameObjects["PG_NormalBack"].SetActive(true);
                allGameObjects["PG_Price1Back"].SetActive(true);
                allGameObjects["PG_Price1Back"].GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, -2f);
                break;
            // DoublePrice shows both prices on the small background with only a Cancel button, so
            // the Ok callback cannot fire for it.
            case AskMessegeType.DoublePrice:
                allGameObjects["PG_ButtonCancel"].SetActive(true);
                allGameObjects["PG_SmallBack"].SetActive(true);
                allGameObjects["PG_Price1Back"].SetActive(true);
                allGameObjects["PG_Price2Back"].SetActive(true);
                break;
            case AskMessegeType.OnePriceSmall:
                allGameObjects["PG_ButtonOk"].SetActive(true);
                allGameObjects["PG_ButtonCancel"].SetActive(true);
                allGameObjects["PG_SmallBack"].SetActive(true);
                allGameObjects["PG_Price1Back"].SetActive(true);
                allGameObjects["PG_Price1Back"].GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, -2f);
                break;
            case AskMessegeType.OnlyCancel:
                //只有取消按钮，用于对战时取消匹配
                allGameObjects["PG_NormalBack"].SetActive(true);
                allGameObjects["PG_ButtonCancel"].SetActive(true);
                allGameObjects["PG_TextMessage"].GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 34f);
                allGameObjects["PG_ButtonCancel"].GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, -60f);
                break;
            case AskMessegeType.OnlyComfirm:
                allGameObjects["PG_NormalBack"].SetActive(true);
                allGameObjects["PG_ButtonOk"].SetActive(true);
                allGameObjects["PG_TextMessage"].GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 34f);
                allGameObjects["PG_ButtonOk"].GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, -60f);
                break;
            // OnlyKnew also activates the mask, whose click goes to the cancel handler.
            case AskMessegeType.OnlyKnew:
                allGameObjects["PG_ButtonKnew"].SetActive(true);
                allGameObjects["PG_NormalBack"].SetActive(true);
                allGameObjects["PG_MaskClose"].SetActive(true);
                allGameObjects["PG_TextMessage"].GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 34f);
                allGameObjects["PG_ButtonKnew"].GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, -60f);
                break;
        }
        //打开私牌界面时加长背景
        if(ViewModuleManager.getSingleton().isOpened(ViewModuleName.PrivateCardInfoPanel))
        {
            // Only the normal background is resized here, to 460 by 256.
            allGameObjects["PG_NormalBack"].GetComponent<RectTransform>().sizeDelta = new Vector2(460f, 256f);
        }
    }

    public override void ClearAll()
    {
    }
}
