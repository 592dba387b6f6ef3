/*
 * Receives the clip events that AnimationUtil.registAnimationEvent adds (function name
 * functionName, the clip name as string parameter) and calls the callback stored for that clip.
 */
using System.Collections.Generic;
using UnityEngine;

public class AnimationEventDelegate : MonoBehaviour
{
    public delegate void AnimationCallBack();

    public static string functionName = "OnAnimationEventCallBack";

    private Dictionary<string, AnimationCallBack> m_callBackMap = new Dictionary<string, AnimationCallBack>();

    public void setCallBackFunction(string clipName, AnimationCallBack callBack)
    {
        m_callBackMap[clipName] = callBack;
    }

    public void removeCallBackFunction(string clipName)
    {
        m_callBackMap.Remove(clipName);
    }

    void OnAnimationEventCallBack(string clipName)
    {
        AnimationCallBack callBack;
        if (m_callBackMap.TryGetValue(clipName, out callBack) && callBack != null)
        {
            callBack();
        }
    }
}
