using UnityEngine;

/// <summary>
/// 界面特效配置：挂在界面节点上，UIEffectManager 打开界面时据此在该节点上创建 UIEffect，
/// 特效预制在远处（m_studioPosition）由单独的相机渲染到贴图上再显示在界面里。
/// </summary>
public class UIEffectData : MonoBehaviour
{
    /// <summary>
    /// 特效预制，相对 UIEffect/ 的路径
    /// </summary>
    public string m_effectPrefabPath;
    /// <summary>
    /// 特效材质，相对 UIEffect/UIEffectParticles/ 的路径，空则用默认材质
    /// </summary>
    public string m_effectMaterialPerfabPath;
    public Vector3 m_studioPosition;
    public int m_renderTextureWidth = 256;
    public int m_renderTextureHight = 256;
}
