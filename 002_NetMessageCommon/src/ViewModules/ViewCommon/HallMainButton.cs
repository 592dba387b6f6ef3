/*
 * A repeat-view item whose create, refresh, data and destroy hooks are all empty, so it adds no
 * behaviour beyond what RepeatViewItem itself provides.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GameLogic;
using UIExtend;
using LocalModels.Bean;
using NetMessageCommon;
using ViewModules.ViewCommon;

namespace ViewModules.ViewCommon
{
    class HallMainButton : RepeatViewItem
    {

        private GameObject m_back_img;


        protected override void OnCreate(Dictionary<string, GameObject> allGameObjects)
        {

        }

        protected override void OnRefresh()
        {

        }

        protected override void OnSetData(object data)
        {
        }

        protected override void OnDestroy()
        {
        }
    }
}
