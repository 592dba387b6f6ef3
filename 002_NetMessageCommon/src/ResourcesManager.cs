/*
 * The game's one way to load assets, on top of Resources.Load. A Sprite path of the form
 * "texturePath:spriteName" names one sprite of a packed atlas (see TPFrameInfo): the sprite comes
 * from the atlas folder. Loads marked as preloads are remembered; while the preload check is on
 * (in a game), a load of anything that was not preloaded is logged, since it may stall a frame.
 * A missing asset gives null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

public static class ResourcesManager
{
    private static HashSet<string> ms_preloaded = new HashSet<string>();
    private static bool ms_preloadCheck = false;

    public static Object Load(string path, Type type)
    {
        return Load(path, type, false);
    }

    public static Object Load(string path, Type type, bool preload)
    {
        string key = type.FullName + "|" + path;
        if (preload)
        {
            ms_preloaded.Add(key);
        }
        else if (ms_preloadCheck && !ms_preloaded.Contains(key))
        {
            LogUtil.Warning("ResourcesManager. Load without preload. path = " + path + " type = " + type.Name);
        }

        Object asset;
        int split = path.IndexOf(':');
        if (split >= 0 && type == typeof(Sprite))
        {
            asset = Resources.Load(path.Substring(0, split) + "/" + path.Substring(split + 1), type);
        }
        else
        {
            asset = Resources.Load(path, type);
        }
        if (asset == null)
        {
            LogUtil.Warning("ResourcesManager. Asset not found. path = " + path + " type = " + type.Name);
        }
        return asset;
    }

    public static void Unload(string path, Type type)
    {
        ms_preloaded.Remove(type.FullName + "|" + path);
    }

    /// <summary>
    /// Forgets what was preloaded, on leaving a scene state.
    /// </summary>
    public static void ResetPreloadInstantiates()
    {
        ms_preloaded.Clear();
    }

    public static void TurnOnOffPreloadCheck(bool on)
    {
        ms_preloadCheck = on;
    }
}
