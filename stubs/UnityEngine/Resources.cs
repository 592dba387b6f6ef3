// Stands in for the Unity engine: Resources.Load from a folder on disk (PlayerLoopStandIn.ResourcesRoot).
// A GameObject comes from a prefab layout `<path>.prefab` (see PrefabLayout.cs) as a template
// outside the scene, to be copied by Instantiate; a TextAsset from `<path>` with a text or bytes
// extension; any other asset (Sprite, Texture, AudioClip, Material, Font, AnimationClip...) is a
// blank placeholder named after the path's last part, as there is no art. An unknown GameObject
// path gives null, as in Unity.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public sealed class Resources
    {
        private static readonly string[] s_textExtensions = { ".txt", ".json", ".xml", ".bytes", ".csv", ".html", ".htm", ".yaml" };
        private static readonly Dictionary<string, Object> s_cache = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            Type type = systemTypeInstance ?? typeof(Object);
            string key = type.FullName + "|" + path;
            lock (s_cache)
            {
                Object asset;
                if (!s_cache.TryGetValue(key, out asset) || asset == null)
                {
                    asset = LoadFromDisk(path, type);
                    if (asset != null)
                    {
                        s_cache[key] = asset;
                    }
                }
                return asset;
            }
        }

        private static Object LoadFromDisk(string path, Type type)
        {
            string file = Path.Combine(PlayerLoopStandIn.ResourcesRoot, path);
            string name = Path.GetFileName(path);
            bool wantsComponent = typeof(Component).IsAssignableFrom(type);
            if ((type.IsAssignableFrom(typeof(GameObject)) || wantsComponent) && File.Exists(file + ".prefab"))
            {
                GameObject prefab = PrefabLayout.Load(file + ".prefab", name);
                return wantsComponent ? prefab.GetComponent(type) : prefab;
            }
            if (type.IsAssignableFrom(typeof(TextAsset)))
            {
                foreach (string extension in s_textExtensions)
                {
                    if (File.Exists(file + extension))
                    {
                        TextAsset text = new TextAsset(File.ReadAllBytes(file + extension));
                        text.name = name;
                        return text;
                    }
                }
            }
            if (type == typeof(Object) || type == typeof(GameObject) || type == typeof(TextAsset) || wantsComponent || !typeof(Object).IsAssignableFrom(type))
            {
                return null;
            }
            Object placeholder = (Object)Activator.CreateInstance(type == typeof(Texture) ? typeof(Texture2D) : type, true);
            placeholder.name = name;
            return placeholder;
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            return new AsyncOperation();
        }

        internal static void ClearCache()
        {
            lock (s_cache)
            {
                s_cache.Clear();
            }
        }
    }
}
