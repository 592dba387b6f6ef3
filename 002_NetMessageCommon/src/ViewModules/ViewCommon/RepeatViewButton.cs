/*
 * A list entry type with no behaviour of its own: every hook is empty and SetName ignores its
 * argument. An entry therefore only gets what the base class does, which is instantiating the
 * prefab and forwarding root clicks to the handler with the entry's index and data.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using ViewModules.ViewCommon;
using NetMessageCommon;
using GameLogic;
using UIExtend;
using LocalModels;
using LocalModels.Bean;

namespace ViewModules.ViewCommon
{
    class RepeatViewButton : RepeatViewItem
    {

        public RepeatViewButton()
        {

        }

        protected override void OnCreate(Dictionary<string, GameObject> allGameObjects)
        {
            
        }

        public void SetName(string name)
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
