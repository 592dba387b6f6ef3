/*
 * A list entry that shows a single text label found under the name PG_Text. SetName writes the
 * label directly and needs OnCreate to have run first. The data and refresh hooks do nothing, so
 * data set on this entry changes nothing that is shown.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using ViewModules.ViewCommon;
using NetMessageCommon;
using GameLogic;


namespace ViewModules.ViewCommon
{
    class RepeatViewItemButton: RepeatViewItem
    {
        string m_buttonName;
        Text m_textButton;
        public RepeatViewItemButton()
        {

        }
        protected override void OnCreate(Dictionary<string, GameObject> allGameObjects)
        {
            GameObject text = allGameObjects["PG_Text"];
            m_textButton = text.GetComponent<Text>();
        }
        public void SetName(string name)
        {
            m_textButton.text = name;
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
