// Stands in for the TorreTor channel's sign-in and payment component. The channel's service
// cannot be reached, so its login never succeeds (no login callback is raised) and nothing is
// paid; each call is only logged.
using UnityEngine;

public class TorreTorGlobal : MonoBehaviour
{
    public void LJ_Init()
    {
        LogUtil.Info("TorreTorGlobal.LJ_Init.");
    }

    public void LJ_Reset()
    {
        LogUtil.Info("TorreTorGlobal.LJ_Reset.");
    }

    public void LJ_Login()
    {
        LogUtil.Info("TorreTorGlobal.LJ_Login. No channel service: not signed in.");
    }

    public void LJ_Logout()
    {
        LogUtil.Info("TorreTorGlobal.LJ_Logout.");
    }

    public void LJ_Pay(object payParam)
    {
        LogUtil.Info("TorreTorGlobal.LJ_Pay. No channel service: unpaid.");
    }
}
