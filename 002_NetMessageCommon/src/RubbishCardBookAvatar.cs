/*
 * Makes the discard-pile book clickable. A click plays its "RubbishCardBookClick" animation, and
 * when that finishes a sound plays and the discard panel opens or closes. The animation helper is
 * set up in OnInit and removed when the avatar is destroyed.
 */
using System;
using UIExtend;
using UnityEngine;


	public class RubbishCardBookAvatar : Avatar
	{

      public ManualAnimation m_manualAnimation;

		public RubbishCardBookAvatar()
		{
		}

		protected override void OnSetData( System.Object data )
		{
		}

		protected override void OnClickAvatar()
		{
			LogUtil.Info( "click RubbishCardBookAvatar." );
			// The panel toggle waits for the animation's completion callback rather than running
			// on the click itself.
			m_manualAnimation.runAnimation ("RubbishCardBookClick", false, OnRubbishCardBookClickComplete);
		}
		protected override void OnLongClickAvatar()
		{
		}
		protected override void OnLongClickAvatarRelease()
		{
		}
		protected override void OnInit( int avatarId )
		{
		  // An existing ManualAnimation is reused. Otherwise one is added and wired to the
		  // object's Animation component.
		  m_manualAnimation = gameObject.GetComponent<ManualAnimation> ();
		  if (m_manualAnimation == null) {
		    m_manualAnimation = gameObject.AddComponent<ManualAnimation> ();
		    m_manualAnimation.m_animation = gameObject.GetComponent<Animation> ();
		  }
		}

		protected override void OnDestroyAvatar()
		{
          GameObject.Destroy(m_manualAnimation);
          m_manualAnimation = null;
		}

        public void OnRubbishCardBookClickComplete() {
            GameUtil.PlaySound("UI/A13_paiku", false);
            // Toggles the panel: closes it if already open, else opens it.
            if (Singleton<ViewModuleManager>.getSingleton().isOpened(ViewModuleName.RubbishCardPanelViewModule))
            {
                Singleton<ViewModuleManager>.getSingleton().closeView(ViewModuleName.RubbishCardPanelViewModule, false);
            }
            else
            {
                Singleton<ViewModuleManager>.getSingleton().openView(ViewModuleName.RubbishCardPanelViewModule);
            }
        }
}
