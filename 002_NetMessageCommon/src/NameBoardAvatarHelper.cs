/*
 * Loads the template's name board texture from Resources, using the in-hand or capture path
 * depending on position, and sets it as the root material's main texture.
 */
using NetMessageCommon;
using LocalModels.Bean;
using UnityEngine;

public class NameBoardAvatarHelper {
	private Card_Card m_cardTemplate;
	private GameObject m_objRoot;

	public void SetData(Card_Card cardTemplate, GameObject objRoot, CardPositionType cardPositionType) {
		if(cardTemplate == null) {
			return;
		}

		m_cardTemplate = cardTemplate;
		m_objRoot = objRoot;
		Texture tex;
		if(cardPositionType == CardPositionType.InHand) {
			// Resources.Load returns null for a missing path, and that null is then assigned as
			// the main texture.
			tex = (Texture)Resources.Load(cardTemplate.NameBoardInHandResPath, typeof(Texture));
		}
		else {
			tex = (Texture)Resources.Load(cardTemplate.NameBoardInCaptureResPath, typeof(Texture));
		}
		m_objRoot.GetComponent<MeshRenderer>().material.mainTexture = tex;
	}

	public void Destroy() {
		m_objRoot = null;
	}
}
