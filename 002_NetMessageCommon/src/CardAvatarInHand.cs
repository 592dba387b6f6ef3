/*
 * Sets up the visuals of a card avatar held in hand. OnInit looks up named child objects under
 * AvatarRoot. OnSetCommonCardInfo then creates one helper per visual part (attack number, class
 * board, passive-skill-or-strategy board, cost number, face) and hands each the object it should
 * paint. Because those objects come from OnInit, OnInit has to run first. OnDestroyAvatar releases
 * the helpers and clears the cached objects, and the shadow, can-select and highlight toggles act
 * on the cached objects.
 */
using System.Collections.Generic;
using GameLogic;
using NetMessageCommon;
using UnityEngine;

public class CardAvatarInHand : CardAvatar {
	/// <summary>
	/// Static, so every instance shares this one list; it is passed unchanged to the face board
	/// helper.
	/// </summary>
	static protected List<TPFrameInfo> m_cardTPFrameInfos;
	private NumberAvatarHelper m_attackNumberAvatarHelper;
	private ClassBoardAvatarHelper m_classBoardAvatarHelper;
	private PassiveSkillOrStrategyBoardAvatarHelper m_passiveSkillOrStrategyBoardAvatarHelper;
	private CostNumberAvatarHelper m_costNumberAvatarHelper;

	private GameObject m_objAttackNum;
	private GameObject m_objClassBoard;
	private GameObject m_objPassiveSkillOrStrategyBoardAvatarHelper;
	private GameObject m_objCostNumber;

	private GameObject m_avatarFront;
	private GameObject m_avatarBack;
	private FaceBoardAvatarHelper m_faceBoardAvatarHelper;

	private GameObject m_canSelect;
	private GameObject m_selectedHighlight;

	protected override void OnInit(int avatarId) {
		m_objAttackNum = GameUtil.FindGameObjectByName(AvatarRoot, "PG_AttackNum");
		m_objClassBoard = GameUtil.FindGameObjectByName(AvatarRoot, "PG_ClassBoard");
		m_objPassiveSkillOrStrategyBoardAvatarHelper = GameUtil.FindGameObjectByName(AvatarRoot, "PG_PassiveSkillOrStrategyBoard");
		m_objCostNumber = GameUtil.FindGameObjectByName(AvatarRoot, "PG_CostNum");

		m_canSelect = GameUtil.FindGameObjectByName(AvatarRoot, "PG_CanSelect");
		m_selectedHighlight = GameUtil.FindGameObjectByName(AvatarRoot, "PG_SelectedHighlight");
	}

	/// <summary>
	/// Only the attack number helper depends on CardTemplate being non-null, which is why
	/// OnDestroyAvatar null-checks it alone; the other four helpers are always created.
	/// </summary>
	protected override void OnSetCommonCardInfo() {
		if(CardTemplate != null) {
			m_attackNumberAvatarHelper = new NumberAvatarHelper();
			m_attackNumberAvatarHelper.SetDataByTpFrame(CardInfo.ATK, m_objAttackNum, TPFrameName.NumberInScene);
		}

		m_classBoardAvatarHelper = new ClassBoardAvatarHelper();
		m_classBoardAvatarHelper.SetData(CardTemplate, m_objClassBoard);

		m_passiveSkillOrStrategyBoardAvatarHelper = new PassiveSkillOrStrategyBoardAvatarHelper();
		m_passiveSkillOrStrategyBoardAvatarHelper.SetData(CardTemplate, m_objPassiveSkillOrStrategyBoardAvatarHelper);

		m_costNumberAvatarHelper = new CostNumberAvatarHelper();
		m_costNumberAvatarHelper.SetData(CardInfo, m_objCostNumber);

		m_faceBoardAvatarHelper = new FaceBoardAvatarHelper();
		// Front and back are found here rather than in OnInit, so OnTurnOnOffRealtimeShadow does
		// nothing until card info has been set.
		m_avatarFront = GameUtil.FindGameObjectByName(AvatarRoot, "PG_Front");
		m_avatarBack = GameUtil.FindGameObjectByName(AvatarRoot, "PG_Back");
		m_faceBoardAvatarHelper.SetData(CardTemplate, m_avatarFront, CardPositionType.InHand, m_cardTPFrameInfos);
	}

	protected override void OnDestroyAvatar() {
		if(m_attackNumberAvatarHelper != null) {
			m_attackNumberAvatarHelper.Destroy();
		}

		m_classBoardAvatarHelper.Destroy();
		m_passiveSkillOrStrategyBoardAvatarHelper.Destroy();

		m_costNumberAvatarHelper.Destroy();

		m_selectedHighlight = null;
		m_canSelect = null;

		m_objCostNumber = null;
		m_objClassBoard = null;
		m_objAttackNum = null;
	}

	/// <summary>
	/// If a projector shadow exists, both faces switch between layer 0 (off) and layer 8 (on).
	/// Otherwise each face's MeshRenderer toggles its shadow casting mode.
	/// </summary>
	protected override void OnTurnOnOffRealtimeShadow(bool onOff) {
		if(m_avatarFront == null)
			return;

		if(m_avatarBack == null)
			return;

		if(GameUtil.GetProjectorShadow() != null) {
			m_avatarFront.layer = !onOff ? 0 : 8;
			m_avatarBack.layer = !onOff ? 0 : 8;
		}
		else {
			MeshRenderer meshRendererFront = m_avatarFront.GetComponent<MeshRenderer>();
			meshRendererFront.shadowCastingMode = !onOff ? UnityEngine.Rendering.ShadowCastingMode.Off : UnityEngine.Rendering.ShadowCastingMode.On;

			MeshRenderer meshRendererBack = m_avatarBack.GetComponent<MeshRenderer>();
			meshRendererBack.shadowCastingMode = !onOff ? UnityEngine.Rendering.ShadowCastingMode.Off : UnityEngine.Rendering.ShadowCastingMode.On;
		}
	}

	/// <summary>
	/// Expects PG_CanSelect to have been found in OnInit and OnDestroyAvatar not to have run yet;
	/// after destroy the field is null.
	/// </summary>
	protected override void OnTurnOnOffCanSelect(bool onOff) {
		m_canSelect.SetActive(onOff);
	}

	public void ShowHighlightForSelected(bool isHighlight) {
		m_selectedHighlight.SetActive(isHighlight);
	}
}
