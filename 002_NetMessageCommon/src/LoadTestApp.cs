/*
 * Holds a launcher object reference exposed read-only through LoadTestLauncher.
 */
using UnityEngine;

public class LoadTestApp
{
    UnityEngine.Object m_LoadTestLauncher;
    public UnityEngine.Object LoadTestLauncher
    {
        get { return m_LoadTestLauncher; }
    }
}
