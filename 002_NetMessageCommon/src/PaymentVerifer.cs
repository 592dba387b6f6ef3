/*
 * Sends in-app purchase data to the server for verification and hands each reply back to whoever
 * asked for it. VerifyTransaction stores the caller's callback under the transaction id read from
 * the purchase JSON, then sends the request. OnHandleEvent matches each 3018 reply to a callback
 * by that id, invokes it with the result and removes it. Callbacks still pending in a replaced
 * instance never run.
 */
using System;
using System.Collections.Generic;
using CommonDll.GameSocket;
using GameClientBase.HK3DSDK;
using GameClientBase.HK3DSDK.Util;
using GameClientBase.Module.EventSystem;
using GameLogic;
using NetMessageCommon;
using UIExtend;

public class PaymentVerifer : Module, IPaymentVerifier {

	/// <summary>
	/// Pending callbacks by transaction id, held from the request until its reply arrives.
	/// </summary>
	private Dictionary<string, Action<bool>> _allTransactions = new Dictionary<string, Action<bool>> ();

	// A shop-list reply makes a new verifier each time; only the newest one listens for 3018.
	private static PaymentVerifer s_current = null;

	public PaymentVerifer () {
		if (s_current != null) {
			Singleton<EventSystem>.getSingleton ().unregisterByEventObserver (s_current);
		}
		s_current = this;
		OnSubscribeEvents (Singleton<EventSystem>.getSingleton ());
	}

	public void VerifyTransaction (ShopChannelType shopChannelType, string jsonData, Action<bool> callback) {
		LogUtil.Info ("PaymentVerifer.VerifyTransaction(). shopChannelType = " + shopChannelType + " jsonData = " + jsonData);

		var jsonObject = new JSONObject (jsonData);
		var transactionId = jsonObject.GetField ("transactionIdentifier").str;
		var productId = jsonObject.GetField ("productIdentifier").str;
		var detail = jsonObject.GetField ("detail").str;
		var shopItemId = GameUtil.getShopDataModule ().GetShopSalePackageTemplateByProductId (productId).Id;
		// A repeated transaction id replaces the earlier callback, so only the latest caller hears
		// the result.
		if (_allTransactions.ContainsKey (transactionId)) {
			_allTransactions.Remove (transactionId);
		}
		_allTransactions.Add (transactionId, callback);

		GameUtil.getAccountDataModule ().SendIapRequest (shopChannelType, productId, transactionId, shopItemId, detail, 0);
	}

	#region Module Functions
	public override string OnGetModuleName () {
		return "PaymentVerifer";
	}

	public override void OnSubscribeEvents (EventSystem eventSystem) {
		eventSystem.subscribeEvent (3018, this);
	}

	public override void OnHandleEvent (EventObject eventObject) {
		var eventId = eventObject.m_eventId;
		switch (eventId) {
		case 3018:
			var wcIapResponse = eventObject.m_eventData as WCIapResponse;
			var transactionId = wcIapResponse.requestTransactionId;
			var verifyResult = wcIapResponse.appStoreVerifyResult;
			// A null callback is tolerated. The entry is removed either way, so a second reply for
			// the same id finds nothing to invoke.
			if (_allTransactions.ContainsKey (transactionId)) {
				if (_allTransactions [transactionId] != null) {
					_allTransactions [transactionId].Invoke (verifyResult);
				}
				_allTransactions.Remove (transactionId);
			}
			// The failure prompt appears whether or not a pending callback matched.
			if (!verifyResult) {
				GameUtil.showPromptForSystemMessage (GameLocalString.getStringWithoutFormat (wcIapResponse.failReason), true);
			}
			break;
		}
	}
	#endregion
}
