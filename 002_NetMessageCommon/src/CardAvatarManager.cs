/*
 * Keeps every card avatar asset registered under its cardTransferId, using the RegisterAble base
 * class. Creation instantiates the card prefab, initializes and shows it, then registers it.
 * Lookup, removal, clearing and the bulk refresh of can-select and highlight states all work
 * through the base class's keys. A given transfer id can have at most one asset at a time.
 */
using System.Collections.Generic;
using NetMessageCommon;

public class CardAvatarManager : RegisterAble<int, CardAvatarAsset> {
	/// <summary>
	/// Throws if the transfer id is already registered. Otherwise it runs Init, SetCommonCardInfo
	/// and Show on the new component, in that order, and registers it only after all three succeed.
	/// </summary>
	public CardAvatarAsset CreateCardAvatarAsset(CommonCardInfo cardInfo, CardPositionType cardPositionType) {
		CardAvatarAsset cardAvatarAsset = base.getByKey(cardInfo.cardTransferId);
		if(cardAvatarAsset != null) {
			throw new System.Exception("CreateCardAvatar has exist. cardTransferId = " + cardInfo.cardTransferId);
		}

		UnityEngine.GameObject cardAvatarAssetObject = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(ResourcesManager.Load("InScene/Card", typeof(UnityEngine.GameObject), false));
		cardAvatarAsset = cardAvatarAssetObject.AddComponent<CardAvatarAsset>();

		cardAvatarAsset.Init(cardInfo, cardAvatarAssetObject);
		cardAvatarAsset.SetCommonCardInfo(cardInfo);
		cardAvatarAsset.Show(cardPositionType);

		base.register(cardInfo.cardTransferId, cardAvatarAsset);
		return cardAvatarAsset;
	}

	public CardAvatarAsset GetCardAvatarAsset(int cardTransferId) {
		CardAvatarAsset cardAvatarAsset = base.getByKey(cardTransferId);
		if(cardAvatarAsset == null) {
			throw new System.Exception("CreateCardAvatar has not exist. cardTransferId = " + cardTransferId);
		}

		return cardAvatarAsset;
	}

	/// <summary>
	/// Expects the id to be registered: the result of getByKey is used without a null check.
	/// </summary>
	public void RemoveCardAvatarAll(int cardTransferId) {
		CardAvatarAsset cardAvatarAsset = base.getByKey(cardTransferId);
		cardAvatarAsset.Destory();
		base.unregister(cardTransferId);
	}

	public bool IsExist(int cardTransferId) {
		CardAvatarAsset cardAvatarAsset = base.getByKey(cardTransferId);
		return cardAvatarAsset != null;
	}

	/// <summary>
	/// Linear scan that returns the first asset whose template id matches. Several cards can share
	/// a template, so which one comes back depends on key enumeration order; null if none matches.
	/// </summary>
	public CardAvatarAsset GetCardAvatarAssetByTemplateId(int cardTemplateId) {
		LogUtil.Warning("Have used GetCardAvatarAssetByTemplateId(). This function only allow in AnimationEditor or Guide Mode. cardTemplateId = " + cardTemplateId);

		Dictionary<int, CardAvatarAsset>.KeyCollection allKey = base.getAllKeys();

		foreach(int id in allKey) {
			CardAvatarAsset cardAvatarAsset = base.getByKey(id);
			if(cardAvatarAsset.CardInfo.cardTemplateId == cardTemplateId) {
				return cardAvatarAsset;
			}
		}

		return null;
	}

	/// <summary>
	/// Compares each asset's stored CardInfo transfer id instead of the key. Unlike
	/// GetCardAvatarAsset, it returns null rather than throwing when nothing matches.
	/// </summary>
	public CardAvatarAsset GetCardAvatarAssetByTransferId(int cardTransferId) {
		Dictionary<int, CardAvatarAsset>.KeyCollection allKey = base.getAllKeys();

		foreach(int id in allKey) {
			CardAvatarAsset cardAvatarAsset = base.getByKey(id);
			if(cardAvatarAsset.CardInfo.cardTransferId == cardTransferId) {
				return cardAvatarAsset;
			}
		}

		return null;
	}

	/// <summary>
	/// Destroys every asset during the loop and unregisters them all afterwards, so the key
	/// collection is not changed while it is being enumerated.
	/// </summary>
	public void Clear() {
		Dictionary<int, CardAvatarAsset>.KeyCollection allKey = base.getAllKeys();

		foreach(int id in allKey) {
			CardAvatarAsset cardAvatarAsset = base.getByKey(id);
			cardAvatarAsset.Destory();
		}

		base.unregisterAll();
	}

	public void RefreshCanSelectCards() {
		Dictionary<int, CardAvatarAsset>.KeyCollection allKey = base.getAllKeys();

		foreach(int id in allKey) {
			CardAvatarAsset cardAvatarAsset = base.getByKey(id);

            // Cards with template id -1 never show as selectable. Neither does any card while the
            // local player may select neither cards nor opponent captures.
            if (cardAvatarAsset.CardInfo.cardTemplateId == -1 ||
                (!GameUtil.getGameDataModule().getSelf().AllowSelectCards &&
                !GameUtil.getGameDataModule().getSelf().AllowSelectOpponentCaptures))
            {
                cardAvatarAsset.TurnOnOffCanSelect(false);
                continue;
            }

			// The position tip types and the tip dictionary are discarded; only whether the
			// returned code is non-zero decides the can-select state.
			int outPositionTipTypes = 0;
			Dictionary<ActionType, string> showCardSelectTip;
			int code = GameUtil.getGameDataModule().CanSelectCard(cardAvatarAsset.CardInfo.cardTransferId, out outPositionTipTypes, out showCardSelectTip);
			cardAvatarAsset.TurnOnOffCanSelect(code != 0);
		}
	}
	public void HideAllSelectedHighlight() {
		Dictionary<int, CardAvatarAsset>.KeyCollection allKey = base.getAllKeys();

		foreach(int id in allKey) {
			CardAvatarAsset cardAvatarAsset = base.getByKey(id);
			if(cardAvatarAsset != null) {
				cardAvatarAsset.ShowHighlightForSelected(false);
			}
		}
	}
}
