/*
 * Dispatches a mask-start or mask-end game event carrying the guide template's Id; it keeps no
 * state between calls.
 */
using GameLogic;
using LocalModels.Bean;
using NetMessageCommon;
using UnityEngine;

/// <summary>
/// 引导实现：遮罩型引导。
/// </summary>
public class MaskGuideHandler : IGuideHandler
{
    /// <summary>
    /// Event ids are distinct from those used by the hint and talk guide handlers.
    /// </summary>
    private const int GuideMaskStartEvent = 32788;
    private const int GuideMaskEndEvent = 32789;

    public void OnStart(Guide_Guide guideTemplate)
    {
        GameUtil.DispatchEvent(GuideMaskStartEvent,guideTemplate.Id);
    }

    public void OnEnd(Guide_Guide guideTemplate)
    {
        GameUtil.DispatchEvent(GuideMaskEndEvent,guideTemplate.Id);
    }
}
