/*
 * Unity component that holds Application.targetFrameRate at its own value, 30 by default, by
 * setting it in the property setter and again every frame.
 */
using UnityEngine;

public class RenderUtil : MonoBehaviour
{
    public int m_TargetFrameRate = 30;

    public int TargetFrameRate
    {
        set
        {
            m_TargetFrameRate = value;
            Application.targetFrameRate = m_TargetFrameRate;
        }

        get
        {
            return m_TargetFrameRate;
        }
    }

    private void Awake()
    {
    }

    // Update is called once per frame
    private void Update()
    {
        // Rewriting it each frame also applies inspector edits to the field and overrides any
        // other change to the global setting.
        Application.targetFrameRate = TargetFrameRate;
    }
}
