/*
 * Reuses the parent settings panel's four music and sound button fields and their click handlers,
 * and adds trust and quit. OnCreate wires every button by its PG_ name from the
 * InBattleSettingPanel prefab, and both the back button and the mask close the panel. OnRefresh
 * shows, for each channel, only the button that flips its current state.
 */
using System.Collections.Generic;
using GameLogic;
using NetMessageCommon;
using UnityEngine;

/// <summary>
/// 战斗中的设置界面：背景音乐/音效开关（同设置界面）、托管、退出对局。
/// </summary>
internal class InBattleSettingViewModule : SettingPanelViewModule
{
    public override string OnGetModuleName()
    {
        return ViewModuleName.InBattleSettingViewModule;
    }

    public override GameObject OnCreate()
    {
        Object resource = ResourcesManager.Load("UI/InBattleSettingPanel", typeof(GameObject), false);
        GameObject rootPanel = (GameObject)Instantiate(resource);
        Dictionary<string, GameObject> allGameObjects = ViewTools.collectAllGameObjects(rootPanel);

        m_BGMusicBtn_ON = allGameObjects["PG_BGMusicSwitchBtn_ON"];
        m_BGMusicBtn_OFF = allGameObjects["PG_BGMusicSwitchBtn_OFF"];
        m_SoundBtn_ON = allGameObjects["PG_SoundSwitchBtn_ON"];
        m_SoundBtn_OFF = allGameObjects["PG_SoundSwitchBtn_OFF"];

        ViewTools.subscribeButtonEvent(m_BGMusicBtn_ON, onBGMusicBtnClick);
        ViewTools.subscribeButtonEvent(m_BGMusicBtn_OFF, onBGMusicBtnClick);
        ViewTools.subscribeButtonEvent(m_SoundBtn_ON, onSoundBtnClick);
        ViewTools.subscribeButtonEvent(m_SoundBtn_OFF, onSoundBtnClick);
        ViewTools.subscribeButtonEvent(allGameObjects["PG_TrustBtn"], onTrustBtnClick);
        ViewTools.subscribeButtonEvent(allGameObjects["PG_QuitGameBtn"], onQuitGameBtnClick);
        ViewTools.subscribeButtonEvent(allGameObjects["PG_BackBtn"], onReturnButtonClick);
        ViewTools.subscribeButtonEvent(allGameObjects["PG_mask"], onReturnButtonClick);

        return rootPanel;
    }

    /// <summary>
    /// 只有声音开关：显示的是点击后要做的动作，有声音时显示 OFF 按钮
    /// </summary>
    public override void OnRefresh()
    {
        // A volume of 0 counts as off. Example: with background music at 0, musicOn is false, so
        // the ON button shows and a click turns the music back on. Any volume above 0 shows the
        // OFF button instead.
        bool musicOn = Singleton<AudioEffectManager>.getSingleton().GetAudioEffectVolume(AudioEffectType.BackgroundMusic) > 0;
        m_BGMusicBtn_OFF.SetActive(musicOn);
        m_BGMusicBtn_ON.SetActive(!musicOn);
        bool soundOn = Singleton<AudioEffectManager>.getSingleton().GetAudioEffectVolume(AudioEffectType.DefaultAudioEffect) > 0;
        m_SoundBtn_OFF.SetActive(soundOn);
        m_SoundBtn_ON.SetActive(!soundOn);
    }

    /// <summary>
    /// 托管：交给AI出牌，取消在操作面板上
    /// </summary>
    public void onTrustBtnClick()
    {
        GameUtil.PlaySound("UI/U02_anniu", false);
        // Only a request with trust set to true is posted on the game channel. The panel closes at
        // once, without waiting for any reply.
        CGTrustAi message = new CGTrustAi();
        message.trust = true;
        GameUtil.PostMessage(NetChannel.Game, message);
        CloseThisViewModule();
    }

    /// <summary>
    /// 退出对局，先确认
    /// </summary>
    public void onQuitGameBtnClick()
    {
        GameUtil.PlaySound("UI/U02_anniu", false);
        // The panel closes before the confirm box opens and no cancel handler is given, so a
        // cancelled quit leaves the player at the table with the settings closed.
        CloseThisViewModule();
        GameUtil.showMessageBox(GameLocalString.getStringTF("InBattleSetting_ConfirmQuitGame"), AskMessegeType.Normal, MessageBlockType.NoBlock, 0, 0, OnConfirmQuitGame, null);
    }

    /// <summary>
    /// Runs only when the box is confirmed. Neither argument is read, and the quit request goes out
    /// through GameDataModule rather than from this view.
    /// </summary>
    protected void OnConfirmQuitGame(ConfirmDelegateData userData, object data)
    {
        GameUtil.getGameDataModule().SendRequestQuitGame();
    }
}
