/*
 * Handles clicks on the table surface. Each click closes the quick-chat, action and card-detail
 * panels. If the click ray hits the table layer, it also plays a sound and a short effect at the
 * hit point.
 */
using System;
using UIExtend;
using UnityEngine;

class SceneTableGroundAvatar : Avatar
{
    public SceneTableGroundAvatar()
    {
    }

    protected override void OnSetData(System.Object data)
    {
    }

    protected override void OnClickAvatar()
    {
        LogUtil.Info("click SceneTableGroundAvatar.");
        Singleton<ViewModuleManager>.getSingleton().closeView(ViewModuleName.QuickChatViewModule, false);
        Singleton<ViewModuleManager>.getSingleton().closeView(ViewModuleName.SelectActionPanelViewModule, false);
        Singleton<ViewModuleManager>.getSingleton().closeView(ViewModuleName.CardDetailPanelViewModule, false);

        // Casts from the stored click position through the main camera, at most 100 units and only
        // against the "InSceneTable" layer, so clicks on other objects make no effect.
        Ray windowPosInRay = Camera.main.ScreenPointToRay(m_clickScreenPos);
        RaycastHit worldPosOfHit;
        if (Physics.Raycast(windowPosInRay, out worldPosOfHit, 100, LayerMask.GetMask(new string[] { "InSceneTable" }))) {
            // An empty holder at the hit point carries the effect and removes itself after 1.5
            // seconds.
            GameObject go = new GameObject("FX_Dianji_Pos");
            go.transform.position = worldPosOfHit.point;
            go.AddComponent<AutoDestroy>();
            go.GetComponent<AutoDestroy>().m_lifeTime = 1.5f;
            GameUtil.PlaySound("TableClickEffect", false);
            GameUtil.PlayEffect(go, "Effect/FX_dianji_002", true, 1f);
        }
    }

    protected override void OnLongClickAvatar()
    {
    }

    protected override void OnLongClickAvatarRelease()
    {
    }

    protected override void OnInit(int avatarId)
    {
    }

    protected override void OnDestroyAvatar()
    {
    }
}
