/*
 * Converts a length from the design resolution (1280x720 by default) to the current screen using
 * one uniform factor.
 */
using UnityEngine;

/// <summary>
/// 设计分辨率与当前屏幕之间的长度换算。
/// </summary>
public class ScaleComponent : MonoBehaviour
{
    public float m_designWidth = 1280;
    public float m_designHeight = 720;

    /// <summary>
    /// 设计分辨率下的长度换算成当前屏幕下的长度（按高宽比例中较小者缩放）。
    /// </summary>
    public float Design2Current(float designLength)
    {
        // For example, a 1920x720 screen gives min(1.5, 1) = 1, so lengths stay unscaled.
        float scale = Mathf.Min(Screen.width / m_designWidth, Screen.height / m_designHeight);
        return designLength * scale;
    }
}
