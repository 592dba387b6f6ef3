/*
 * Shows the passive skill board or the strategy board frame on the root. It hides the root when
 * the template has neither a passive skill nor a strategy, and does nothing for a null template.
 */
using LocalModels.Bean;
using NetMessageCommon;
using UnityEngine;

public class PassiveSkillOrStrategyBoardAvatarHelper {
	private Card_Card m_cardTemplate;
	private GameObject m_objRoot;

	public void SetData(Card_Card cardTemplate, GameObject objRoot) {
		if(cardTemplate == null) {
			return;
		}

		m_cardTemplate = cardTemplate;
		m_objRoot = objRoot;
		TPFrameInfo tpFrameInfo;
		// A positive PassiveSkillId takes priority over StrategyId when both are positive.
		if(cardTemplate.PassiveSkillId > 0) {
			tpFrameInfo = Singleton<TPFrameManager>.getSingleton().GetTPFrameInfoBySourceResourceName(TPFrameName.PassiveSkillBoardInScene, cardTemplate.PassiveSkillId.ToString());
		}
		else if(cardTemplate.StrategyId > 0) {
			tpFrameInfo = Singleton<TPFrameManager>.getSingleton().GetTPFrameInfoBySourceResourceName(TPFrameName.StrategyBoardInScene, cardTemplate.StrategyId.ToString());
		}
		else {
			objRoot.SetActive(false);
			return;
		}

		objRoot.SetActive(true);

		// If no frame is found, the root stays active with whatever texture its material already
		// had.
		if(tpFrameInfo != null) {
			Singleton<TPFrameManager>.getSingleton().SetTexture(m_objRoot.GetComponent<MeshRenderer>().material, tpFrameInfo);
		}
	}

	public void Destroy() {
		m_objRoot = null;
	}
}
