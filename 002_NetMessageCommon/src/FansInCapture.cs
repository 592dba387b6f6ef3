/*
 * Capture fan IDs OneKing and TwoKings carry explicit, non-zero values.
 */
using UnityEngine;

public enum FansInCapture 
{
    /// <summary>
    /// 一刻淘金
    /// </summary>
    OneKing = 20101,
    /// <summary>
    /// 两夕聚珍
    /// </summary>
    TwoKings = 20102

}
