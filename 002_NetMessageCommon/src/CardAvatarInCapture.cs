/*
 * Sets up a capture-area card avatar. When common card info arrives, it creates a face-board
 * helper from the card template, the "PG_Front" child and the shared static frame list, and it
 * caches the "PG_CanSelect" child. Later shadow toggles act on that front object, and select
 * toggles show or hide the marker.
 */
using UnityEngine;
using System.Runtime.CompilerServices;
using UnityEngine.Rendering;
using System.Collections.Generic;
using NetMessageCommon;

// 主牌库里面的Avatar
public class CardAvatarInCapture : CardAvatar
{
    protected static List<TPFrameInfo> m_cardTPFrameInfos;

    // 卡片定制容器
    private GameObject m_avatarFront = null;

    // 卡片帮助类
    private FaceBoardAvatarHelper m_faceBoardAvatarHelper;

    // 可以选中
    private GameObject m_canSelect;

    protected override void OnInit(int avatarId)
    {
    }

    protected override void OnSetCommonCardInfo()
    {
        m_faceBoardAvatarHelper = new FaceBoardAvatarHelper();
        m_avatarFront = GameUtil.FindGameObjectByName(AvatarRoot, "PG_Front");
        m_faceBoardAvatarHelper.SetData(CardTemplate, m_avatarFront, CardPositionType.Capture, m_cardTPFrameInfos);

        m_canSelect = GameUtil.FindGameObjectByName(AvatarRoot, "PG_CanSelect");
    }

    protected override void OnDestroyAvatar()
    {
    }

    protected override void OnTurnOnOffRealtimeShadow(bool onOff)
    {
        // The front object exists only after OnSetCommonCardInfo finds "PG_Front", so calls made
        // earlier do nothing.
        if (!m_avatarFront)
        {
            return;
        }

        // When a projector shadow exists, moving the object between layer 8 and layer 0 controls
        // its shadow; otherwise the renderer's own casting mode does.
        if(GameUtil.GetProjectorShadow() != null)
        {
            m_avatarFront.layer = (onOff == true) ? 8 : 0;
        }
        else
        {
            MeshRenderer meshRenderer = m_avatarFront.GetComponent<MeshRenderer>();
            meshRenderer.shadowCastingMode = (onOff == true) ? ShadowCastingMode.On : ShadowCastingMode.Off;
        }
    }

    protected override void OnTurnOnOffCanSelect(bool onOff)
    {
        // OnSetCommonCardInfo must run first so that m_canSelect is set.
        m_canSelect.SetActive(onOff);
    }
}
