/*
 * One card slot of a table zone: the scene object a card is parented to, its index in the zone,
 * and the card avatar that currently holds it. The slot's static shadow is its child
 * "PG_StaticShadow", when the scene has one.
 */
using UnityEngine;

public class CardAnchor
{
    private GameObject m_anchor;

    private int m_index;

    private CardAvatarAsset m_cardAvatarAsset;

    private GameObject m_staticShadow;

    public GameObject Anchor
    {
        get { return m_anchor; }
    }

    public int Index
    {
        get { return m_index; }
    }

    public CardAvatarAsset CardAvatarAsset
    {
        get { return m_cardAvatarAsset; }
        set { m_cardAvatarAsset = value; }
    }

    public bool Occupied
    {
        get { return m_cardAvatarAsset != null; }
    }

    public void Set(GameObject anchor, int index)
    {
        m_anchor = anchor;
        m_index = index;
        m_staticShadow = GameUtil.FindGameObjectByName(anchor, "PG_StaticShadow");
    }

    /// <summary>
    /// 把卡牌挂到这个锚上,卡牌也记住它的锚
    /// </summary>
    public void Mount(CardAvatarAsset cardAvatarAsset)
    {
        m_cardAvatarAsset = cardAvatarAsset;
        cardAvatarAsset.CardAnchor = this;
    }

    /// <summary>
    /// Frees the slot only if it still holds this card.
    /// </summary>
    public void Release(CardAvatarAsset cardAvatarAsset)
    {
        if (m_cardAvatarAsset == cardAvatarAsset)
        {
            m_cardAvatarAsset = null;
        }
    }

    public void TurnOnOffStaticShadow(bool onOff)
    {
        if (m_staticShadow)
        {
            m_staticShadow.SetActive(onOff);
        }
    }

    public void Destory()
    {
        m_cardAvatarAsset = null;
        m_staticShadow = null;
        m_anchor = null;
    }
}
