/*
 * Shows a class board only for king-class cards. SetData loads the king texture onto the root's
 * renderer and activates the root, and it deactivates the root for every other class.
 */
using UnityEngine;
using NetMessageCommon;

// 有特殊承载牌时， 展示特殊承载牌效果帮助类
public class ClassBoardAvatarHelper
{
    // 令牌卡牌
    private LocalModels.Bean.Card_Card m_cardTemplate;

    // 实现功能根节点
    private GameObject m_objRoot;

    public ClassBoardAvatarHelper()
    {
    }

    // 设置展示信息
    public void SetData(LocalModels.Bean.Card_Card cardTemplate, GameObject objRoot)
    {
        // A null template returns early and keeps the previous root and visibility.
        if(cardTemplate == null)
        {
            return;
        }

        m_cardTemplate = cardTemplate;
        m_objRoot = objRoot;

        if(cardTemplate.Class == (int)ClassType.King)
        {
            Texture textureBoard = (Texture)Resources.Load("InScene/ClassBoard/King", typeof(Texture));
            m_objRoot.GetComponent<MeshRenderer>().material.mainTexture = textureBoard;
        }

        m_objRoot.SetActive(cardTemplate.Class == (int)ClassType.King);
    }

    // 销毁方法
    public void Destroy()
    {
        // The board object is not deactivated here.
        m_objRoot = null;
    }
}
