/*
 * Shows a number on the root's material, either by loading a whole texture from Resources or by
 * applying a TPFrameManager atlas frame named after the number.
 */
using NetMessageCommon;
using UnityEngine;

public class NumberAvatarHelper {
	private int m_number;
	private GameObject m_objRoot;

	public void SetData(int number, GameObject objRoot, string resBasePath) {
		m_number = number;
		m_objRoot = objRoot;

		// The path is the base path plus the whole number, not per digit: base "X/" with 12 loads
		// "X/12".
		Texture tex = (Texture)Resources.Load(resBasePath + number, typeof(Texture));
		m_objRoot.GetComponent<MeshRenderer>().material.mainTexture = tex;
	}

	public void SetDataByTpFrame(int number, GameObject objRoot, string tpFrameName) {
		m_number = number;
		m_objRoot = objRoot;

		// The frame source name is the number's decimal text, e.g. 12 becomes "12".
		TPFrameInfo tpFrameInfo = Singleton<TPFrameManager>.getSingleton().GetTPFrameInfoBySourceResourceName(tpFrameName, number.ToString());
		Singleton<TPFrameManager>.getSingleton().SetTexture(m_objRoot.GetComponent<MeshRenderer>().material, tpFrameInfo);
	}

	public void Destroy() {
		m_objRoot = null;
	}
}
