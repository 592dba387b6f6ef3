/*
 * Turns the start and end of a talk guide into game events carrying the template Id. It plays the
 * template's talk sound on start and stops the guide-talk sound on end.
 */
using UnityEngine;
using LocalModels.Bean;
using NetMessageCommon;
using GameLogic;

/// <summary>
/// 引导实现：对话型引导。
/// </summary>
public class TalkGuideHandler:IGuideHandler
{
    private const int GuideTalkStartEvent = 32786;
    private const int GuideTalkEndEvent = 32787;

    /// <summary>
    /// 激活GUI
    /// </summary>
    public void OnStart(Guide_Guide guideTemplate)
    {
        //每个对话型引导都有一个Sound
        if (guideTemplate.TalkSound != null && guideTemplate.TalkSound.Length > 0)
        {
            // Played only when TalkSound is non-null and non-empty; templates without a sound
            // still dispatch the start event.
            GameUtil.PlayGuideTalkSound(guideTemplate.TalkSound, false);
        }

        GameUtil.DispatchEvent(GuideTalkStartEvent, guideTemplate.Id);
    }

    /// <summary>
    /// 停止引导声音并关闭GUI
    /// </summary>
	public void OnEnd (Guide_Guide guideTemplate)
	{
        // Stops the sound by effect type, so it runs whether or not OnStart played one.
        GameUtil.StopSound(AudioEffectType.GuideTalk);

        GameUtil.DispatchEvent(GuideTalkEndEvent, guideTemplate.Id);
	}
}
