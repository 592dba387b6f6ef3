/*
 * Chooses the hand-card point an effect anchors to: center or skill button.
 */
using UnityEngine;

public enum CardEffectAnchorType
{
	/// <summary>
	/// 以手牌的中心作为锚点。
	/// </summary>
	InHandCardCenter,
	/// <summary>
	/// 以手牌中技能按钮作为锚点。
	/// </summary>
	InHandCardUseSkill,
}
