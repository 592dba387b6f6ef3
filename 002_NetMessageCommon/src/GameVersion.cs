/*
 * Holds the server's full version string and compares versions by their first three dot-separated
 * parts.
 */
using System;
using Framework.Logger;

/// <summary>
/// 每次升级服务器都需要改正这个版本号
/// </summary>
public class GameVersion
{
    public static readonly string Version = "1.0.12.2018061101";

    /// <summary>
    /// 取版本号的前三段作为主版本号
    /// </summary>
    /// <param name="fullVersion"></param>
    /// <returns></returns>
    public static string GetMainVersion(string fullVersion) {
        // Example: "1.0.12.2018061101" splits into four parts; only the first three are kept.
        string[] arrayVersion = fullVersion.Split('.');
        if (arrayVersion.Length < 3)
        {
            LogUtilServer.All.Error("Version format error. " + fullVersion);
        }
        // Yields "1.0.12" for the example above, so any build suffix is dropped from the
        // comparison.
        string mainVersion = string.Format("{0}.{1}.{2}", arrayVersion[0], arrayVersion[1], arrayVersion[2]);
        return mainVersion;
    }

    /// <summary>
    /// 判断当前的 fullVersion 是否属于mainVersion的分支
    /// </summary>
    public static bool AttachToMainVersion(string mainVersion, string fullVersion)
    {
        string curMainVersion = GetMainVersion(fullVersion);
        return mainVersion.Equals(curMainVersion);
    }
}
