/*
 * Shows one mission entry in a repeated list. It looks up the mission's template by id to fill the
 * title and description, builds an item panel for each possible drop of the template's drop pool,
 * and shows exactly one of three buttons according to the mission's status. OnCreate must run
 * first, because it caches the child objects and wires the buttons; OnSetData then rebuilds
 * everything from Data. Only the claim button reaches outside code, through the callback given to
 * SetButtonClick, while the other two buttons show fixed prompts.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace ViewModules.ViewCommon {
    class TimeActivityItemPanel : RepeatViewItem
    {
        #region Methods

        protected override void OnCreate(Dictionary<string, GameObject> allGameObjects)
        {
            m_objTitle = allGameObjects["PG_TitleText"];
            m_objDesc = allGameObjects["PG_DescText"];
            m_objGetRewardButton = allGameObjects["PG_GetRewardButton"];
            m_objHasGotRewardButton = allGameObjects["PG_HasGotRewardButton"];
            m_objUnfinishButton = allGameObjects["PG_UnfinishButton"];
            m_GetAwardAchor = allGameObjects["PG_GetAwardAchor"];
            ViewTools.subscribeButtonEvent(m_objGetRewardButton, OnButtonClicked);
		    ViewTools.subscribeButtonEvent(m_objHasGotRewardButton, OnButtonClickedHasGot);
            ViewTools.subscribeButtonEvent(m_objUnfinishButton, OnButtonClickedUnfinish);
        }

        protected override void OnRefresh()
        {
        }


        protected override void OnSetData(object data)
        {
            NetMessageCommon.MissionInfo info = Data as NetMessageCommon.MissionInfo;
            var model = LocalModels.LocalModelManager.Instance.GetMission_MissionModelInstance().GetElementById(info.MissionTemplateId);


            m_objTitle.GetComponent<UnityEngine.UI.Text>().text = model.Title;
            m_objDesc.GetComponent<UnityEngine.UI.Text>().text = model.Description;

            // Item panels from an earlier OnSetData are destroyed first, so calling it again does
            // not stack a second set of reward icons under the anchor.
            m_dropItemPanels.ForEach(p =>
            {
                p.Destory();
            });
            m_dropItemPanels.Clear();
            var itemInfos = GameService.ClientServerCommon.TemplateUtil.DropTemplateUtil.GetMaybeDropItemInfos(model.DropPoolId);
            // The prefab is loaded once and shared by every drop item's Create call in the loop
            // below.
            var itemPanel = (GameObject)ResourcesManager.Load("UI/Component/Mission_ItemPanel", typeof(GameObject));
            foreach (var itemInfo in itemInfos)
            {
                var viewItem = new ItemPanel();
                viewItem.Create(m_GetAwardAchor, itemPanel, 0, null, itemInfo);

                m_dropItemPanels.Add(viewItem);
            }

            // All three buttons are hidden first so that exactly one ends up visible. Completed
            // shows the claim button, GotReward shows the already-claimed button, and every other
            // status falls through to the unfinished button.
            m_objGetRewardButton.SetActive(false);
            m_objHasGotRewardButton.SetActive(false);
            m_objUnfinishButton.SetActive(false);
            if (info.MissionStatusType == NetMessageCommon.MissionStatusType.Completed)
            {
                m_objGetRewardButton.SetActive(true);
            }
            else if (info.MissionStatusType == NetMessageCommon.MissionStatusType.Rewarded)
            {
                m_objHasGotRewardButton.SetActive(true);
            }
            else
            {
                m_objUnfinishButton.SetActive(true);
            }
        }

        public void SetButtonClick(OnButtonClick click)
        {
            m_buttonClick = click;
        }

        /// <summary>
        /// Passes this entry's m_index and its Data to the callback, so the receiver can tell which
        /// mission was claimed; with no callback set, the click does nothing.
        /// </summary>
        public void OnButtonClicked()
        {
            if (m_buttonClick != null)
            {
                m_buttonClick.Invoke(m_index, Data);
            }
        }

        /// <summary>
        /// Shown for a reward that was already taken; it sends nothing and only shows the prompt.
        /// </summary>
        public void OnButtonClickedHasGot()
        {
            var str = new NetMessageCommon.StringTF();
            str.stringId = "CanNotGetRewardTwice";
            GameUtil.showPrompt(str);
        }

        public void OnButtonClickedUnfinish()
        {
            var str = new NetMessageCommon.StringTF();
            str.stringId = "MissionIsNotComplete";
            GameUtil.showPrompt(str);
        }

        protected override void OnDestroy()
        {
        }

        #endregion //Methods

        #region Member Variable

        /// <summary>
        /// Signature of the claim callback, taking the clicked entry's index and its mission data.
        /// </summary>
        public delegate void OnButtonClick(int index, object data);
        GameObject m_objTitle;
        GameObject m_objDesc;
        GameObject m_objGetRewardButton;
        GameObject m_objHasGotRewardButton;
        GameObject m_objUnfinishButton;
        GameObject m_GetAwardAchor;
        /// <summary>
        /// Drop item panels currently shown, kept so the next OnSetData can destroy them before
        /// building new ones.
        /// </summary>
        List<ItemPanel> m_dropItemPanels = new List<ItemPanel>();

        public OnButtonClick m_buttonClick;
        #endregion
    }

}
