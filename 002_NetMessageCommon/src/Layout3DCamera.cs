using UnityEngine;

/// <summary>
/// Marks the main camera that looks at the 3D game table; GameUtil.GetLayout3DCamera finds it.
/// </summary>
public class Layout3DCamera : MonoBehaviour
{
}
