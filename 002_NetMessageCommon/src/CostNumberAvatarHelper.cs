/*
 * For strategy cards, shows the template's strategy cost as a NumberInScene atlas frame on the
 * root's material; for any other card it hides the root.
 */
using NetMessageCommon;
using UnityEngine;
using GameLogic;

public class CostNumberAvatarHelper {
	private CommonCardInfo m_cardInfo;
	private GameObject m_objRoot;

	public void SetData(CommonCardInfo cardInfo, GameObject objRoot) {
		// Template id -1 returns before anything is stored, leaving the root's active state
		// unchanged.
		if(cardInfo.cardTemplateId == -1) {
			return;
		}

		m_cardInfo = cardInfo;
		m_objRoot = objRoot;
		Card card = new Card();
		card.CopyFrom(m_cardInfo);

		int cost = -1;
		if(card.Template.StrategyId > 0) {//策略牌
			cost = card.Template.StrategyCost;
			m_objRoot.SetActive(true);
			// The frame is looked up by the cost's decimal text, e.g. StrategyCost 3 looks up
			// source name "3".
			TPFrameInfo tpFrameInfo = Singleton<TPFrameManager>.getSingleton().GetTPFrameInfoBySourceResourceName(TPFrameName.NumberInScene, cost.ToString());
			Singleton<TPFrameManager>.getSingleton().SetTexture(m_objRoot.GetComponent<MeshRenderer>().material, tpFrameInfo);
		}
		else {
			m_objRoot.SetActive(false);
		}
	}

	public void Destroy() {
		m_objRoot = null;
	}
}
