/*
 * Builds a stripped clone of an animated object so its animation can be sampled without moving the
 * original. SetHelper clones and places the copy, clears children through
 * DestroyAllChildrenExcept<EffectAnchorData>, removes CardAvatarAsset and binds a ManualAnimation
 * to the copy's Animation. GetAnimationXYPosition then poses the clone at its clip's first and
 * last frame to read start and end world positions.
 */
using UnityEngine;

public class ManualAnimationHelper
{
    public GameObject m_objHelper;
    public GameObject m_objTarget;
    public string m_helperName;
    public ManualAnimation m_manualAnimation;

    public void SetHelper(GameObject objTarget, int cardTransferId)
    {
        m_objHelper = GameObject.Instantiate(objTarget);
        m_objHelper.name = "ManualAnimationHelper_" + objTarget.gameObject.name + "_" + cardTransferId;
        m_objHelper.transform.SetParent(objTarget.transform.parent);
        m_objHelper.transform.position = objTarget.transform.position;
        m_objHelper.transform.rotation = objTarget.transform.rotation;
        m_objHelper.transform.localScale = objTarget.transform.localScale;

        // 清除特效
        GameUtil.DestroyAllChildrenExcept<EffectAnchorData>(m_objHelper);
        GameObject.Destroy(m_objHelper.GetComponent<CardAvatarAsset>());
        m_manualAnimation = m_objHelper.GetComponent<ManualAnimation>();
        if(m_manualAnimation == null)
        {
            m_manualAnimation = m_objHelper.AddComponent<ManualAnimation>();
        }
        m_manualAnimation.m_animation = m_objHelper.GetComponent<Animation>();
    }

    public void DestoryHelper()
    {
        GameObject.Destroy(m_objHelper);
        m_objHelper = null;
        m_objTarget = null;
    }

    public void GetAnimationXYPosition(out Vector3 startXY,out Vector3 endXY)
    {
        m_manualAnimation.SetAnimationFrame(0);
        startXY = m_objHelper.transform.position;
        // Relies on the helper's ManualAnimation having a current clip name, since
        // SetAnimationFrame and GetAnimationLength look up the state by it.
        m_manualAnimation.SetAnimationFrame(m_manualAnimation.GetAnimationLength());
        endXY = m_objHelper.transform.position;
        // Returns the clone to frame 0, leaving it in its start pose.
        m_manualAnimation.SetAnimationFrame(0);
    }
}
