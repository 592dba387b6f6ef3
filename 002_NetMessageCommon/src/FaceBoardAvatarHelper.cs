/*
 * Paints the card face: it picks an atlas frame from the template's face path for the card's
 * position and applies it to the matching front material of the root's renderer. A null template
 * leaves everything untouched.
 */
using System.Collections.Generic;
using LocalModels.Bean;
using NetMessageCommon;
using UnityEngine;

public class FaceBoardAvatarHelper {
	private Card_Card m_cardTemplate;
	private GameObject m_objRoot;

	public void SetData(Card_Card cardTemplate, GameObject objRoot, CardPositionType cardPositionType, List<TPFrameInfo> cardTPFrameInfos) {
		if(cardTemplate == null) {
			return;
		}

		m_cardTemplate = cardTemplate;
		m_objRoot = objRoot;

		TPFrameInfo tpFrameInfo;
		string frontMaterialName;
		// InHand uses the in-hand frame and the PG_MTR_CardFront material name; every other
		// position uses the capture frame and PG_MTR_CaptureFront.
		if(cardPositionType == CardPositionType.InHand) {
			tpFrameInfo = Singleton<TPFrameManager>.getSingleton().GetTPFrameInfoBySourceResourceName(TPFrameName.CardInHandInUI, cardTemplate.CardInHandFaceResPathForScene);
			frontMaterialName = "PG_MTR_CardFront";
		}
		else {
			tpFrameInfo = Singleton<TPFrameManager>.getSingleton().GetTPFrameInfoBySourceResourceName(TPFrameName.CardInCaptureInScene, cardTemplate.CardInCaptureFaceResPathForScene);
			frontMaterialName = "PG_MTR_CaptureFront";
		}

		Material[] materials = m_objRoot.GetComponent<MeshRenderer>().materials;
		// Matches on a name substring, so every material containing the chosen name is textured;
		// if none matches, the face keeps its current texture.
		foreach(Material material in materials) {
			if(material.name.Contains(frontMaterialName)) {
				Singleton<TPFrameManager>.getSingleton().SetTexture(material, tpFrameInfo);
			}
		}
	}

	public void Destroy() {
		m_objRoot = null;
	}
}
