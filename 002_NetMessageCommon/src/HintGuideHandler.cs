/*
 * Dispatches a hint-start or hint-end game event carrying the guide template's Id; it keeps no
 * state between calls.
 */
using GameLogic;
using LocalModels.Bean;
using NetMessageCommon;
using UnityEngine;

/// <summary>
/// 引导实现：提示型引导。
/// </summary>
public class HintGuideHandler : IGuideHandler
{
    /// <summary>
    /// Event ids are distinct from those used by the mask and talk guide handlers.
    /// </summary>
    private const int GuideHintStartEvent = 32790;
    private const int GuideHintEndEvent = 32791;

    public void OnStart(Guide_Guide guideTemplate)
    {
        GameUtil.DispatchEvent(GuideHintStartEvent, guideTemplate.Id);
    }

    public void OnEnd(Guide_Guide guideTemplate)
    {
        GameUtil.DispatchEvent(GuideHintEndEvent, guideTemplate.Id);
    }
}
