/*
 * Shows a card's face sprite in a capture slot: OnRefresh reads the Card set as Data and loads its
 * face image from the capture frame set.
 */
using UnityEngine;
using UnityEngine.UI;
using GameLogic;
using LocalModels.Bean;
using System.Collections.Generic;

namespace ViewModules.ViewCommon
{
    public class CardInCapturePanel : RepeatViewItem
    {
        private GameObject m_objFront;

        protected override void OnCreate(Dictionary<string, GameObject> allGameObjects)
        {
            m_objFront = allGameObjects["PG_Front"];
        }

        protected override void OnRefresh()
        {
            Card card = (Data as Card);
            DynamicCardTemplate template = card.Template;
            // The frame info gives the texture that holds the face. The sprite path joins that
            // texture path and the face name with a colon, as texturePath:faceName.
            TPFrameInfo info = Singleton<TPFrameManager>.getSingleton().GetTPFrameInfoBySourceResourceName(TPFrameName.CardInCaptureInScene, template.CardInHandFaceResPathForUI.ToString());
            {
                string path = info.texturePath + ":" + template.CardInHandFaceResPathForUI;
                {
                    Sprite sprite = (Sprite)ResourcesManager.Load(path, typeof(Sprite), false);
                    m_objFront.GetComponent<Image>().sprite = sprite;
                }
            }
        }

        protected override void OnSetData(object data)
        {

        }

        protected override void OnDestroy()
        {

        }
    }
}
