/*
 * The launcher's own log and data path, used on its hot-update path before the game library (and
 * its LogUtil) is loaded.
 */
using UnityEngine;

namespace JALVEDORLog
{
    public static class LogFileInGameLauncher
    {
        public static string getExtendDataPath()
        {
            return Application.persistentDataPath;
        }

        public static void Log(string message)
        {
            Debug.Log("[GameLauncher] " + message);
        }
    }
}
