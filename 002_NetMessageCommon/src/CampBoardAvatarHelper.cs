/*
 * Picks a texture from Resources by the card's camp and sets it on the root object's mesh
 * material; Destroy only clears the stored root reference.
 */
using UnityEngine;

public class CampBoardAvatarHelper
{
    LocalModels.Bean.Card_Card m_cardTemplate;
    GameObject m_objRoot;

    public CampBoardAvatarHelper()
    {

    }

    public void SetData(LocalModels.Bean.Card_Card cardTemplate, GameObject objRoot)
    {
        // A null card returns early, keeping any earlier card, root and texture.
        if (cardTemplate == null)
        {
            return;
        }
        m_cardTemplate = cardTemplate;
        m_objRoot = objRoot;

        Texture texture = (Texture)Resources.Load("InScene/CampBoard/" + cardTemplate.Camp, typeof(Texture));
        m_objRoot.GetComponent<MeshRenderer>().material.mainTexture = texture;
    }

    public void Destroy()
    {
        m_objRoot = null;
    }
}
