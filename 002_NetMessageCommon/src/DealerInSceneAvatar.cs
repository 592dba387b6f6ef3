/// <summary>
/// 庄家在场上的对象类型
/// </summary>

using GameClientBase.HK3DSDK.Util;
using GameLogic;

public class DealerInSceneAvatar : Avatar {

	public DealerInSceneAvatar () {}

	protected override void OnSetData (object data) {}

	/// <summary>
	/// Clicking the dealer plays a sound and opens the battle status panel; the long-click handlers
	/// are empty, so only a plain click does anything.
	/// </summary>
	protected override void OnClickAvatar () {
		var gameConfigId = GameUtil.getGameDataModule ().GameConfigId;
		// For these two game config ids the click is ignored, with no log, sound or panel.
		if (gameConfigId == 1304 || gameConfigId == 1305) {
			return;
		}
		LogUtil.Info ("click DealerHolder.");
		GameUtil.PlaySound ("UI/A13_paiku", false);
		Singleton<ViewModuleManager>.getSingleton ().openView (ViewModuleName.BattleStatusPanelViewModule);
	}

	protected override void OnLongClickAvatar () {
	}

	protected override void OnLongClickAvatarRelease () {
	}

	protected override void OnInit (int avatarId) {}

	protected override void OnDestroyAvatar () {}
}
