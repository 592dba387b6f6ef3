/*
 * Plain data record of a card move: the source and target position types, the target anchor,
 * whether the card shows its face at each end, and the start and end positions.
 */
using NetMessageCommon;
using UnityEngine;

public class CardMoveInfo
{
    public CardPositionType m_sourceCardPositionType;
    public CardPositionType m_targetCardPositionType;
    public CardAnchor m_targetCardAnchor;
    public bool m_sourcePositionShowFace;
    public bool m_targetPositionShowFace;
    public Vector3 m_fromPos;
    public Vector3 m_toPos;

    /// <summary>
    /// Prints only the face flags and the positions, not the position types or the anchor.
    /// </summary>
    public override string ToString()
    {
        return
            "m_sourcePositionShowFace = " + m_sourcePositionShowFace +
            " m_targetPositionShowFace = " + m_targetPositionShowFace +
            " m_fromPos = " + m_fromPos +
            " m_toPos = " + m_toPos;
    }
}
