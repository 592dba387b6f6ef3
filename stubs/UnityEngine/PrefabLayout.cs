// Stands in for the Unity engine's prefab assets: reads a prefab layout file into a template
// GameObject tree (outside the scene, no Awake) that Instantiate copies.
//
// Format: one object a line, two spaces of indent a level, children in the order written:
//     Name: Component Component(field=value,field=value)
// Component names are simple type names (or full names), looked up first in this stand-in, then
// in every loaded assembly. field=value sets a field or property of that name (public first, then
// private fields) from int, float, bool, string, enum, Vector2/Vector3 ("x;y;z"), an array or List
// (items separated by ';') or, for an asset type, the Resources path of the asset. A value with ',' or ')' goes in double quotes. The
// pseudo-component GameObject(active=false,layer=5,tag=X) sets the object itself. Blank lines and
// lines starting with '#' are skipped.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    internal static class PrefabLayout
    {
        private static readonly Dictionary<string, Type> s_types = new Dictionary<string, Type>();

        internal static GameObject Load(string file, string assetName)
        {
            List<GameObject> parents = new List<GameObject>();
            GameObject root = null;
            int lineNumber = 0;
            foreach (string rawLine in File.ReadAllLines(file))
            {
                lineNumber++;
                string line = rawLine.TrimEnd();
                string content = line.TrimStart(' ');
                if (content.Length == 0 || content.StartsWith("#"))
                {
                    continue;
                }
                int level = (line.Length - content.Length) / 2;
                if (level > parents.Count || (level == 0 && root != null))
                {
                    Debug.LogWarning(file + ":" + lineNumber + ": bad indent, line skipped");
                    continue;
                }
                int colon = content.IndexOf(':');
                string name = colon < 0 ? content : content.Substring(0, colon).Trim();
                GameObject go = new GameObject(name, false);
                if (level == 0)
                {
                    root = go;
                }
                else
                {
                    go.transform.m_parent = parents[level - 1].transform;
                    parents[level - 1].transform.m_children.Add(go.transform);
                }
                parents.RemoveRange(level, parents.Count - level);
                parents.Add(go);
                if (colon >= 0)
                {
                    AddComponents(go, content.Substring(colon + 1), file + ":" + lineNumber);
                }
            }
            if (root == null)
            {
                root = new GameObject(assetName, false);
            }
            return root;
        }

        private static void AddComponents(GameObject go, string text, string where)
        {
            int i = 0;
            while (i < text.Length)
            {
                if (char.IsWhiteSpace(text[i]))
                {
                    i++;
                    continue;
                }
                int start = i;
                while (i < text.Length && !char.IsWhiteSpace(text[i]) && text[i] != '(')
                {
                    i++;
                }
                string typeName = text.Substring(start, i - start);
                List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
                if (i < text.Length && text[i] == '(')
                {
                    i = ReadArguments(text, i + 1, fields);
                }
                object target;
                if (typeName == "GameObject")
                {
                    target = go;
                }
                else
                {
                    Type type = FindComponentType(typeName);
                    if (type == null)
                    {
                        Debug.LogWarning(where + ": unknown component " + typeName);
                        continue;
                    }
                    target = go.AddComponent(type);
                }
                foreach (KeyValuePair<string, string> field in fields)
                {
                    if (ReferenceEquals(target, go) && field.Key == "active")
                    {
                        go.m_activeSelf = bool.Parse(field.Value);
                    }
                    else if (!SetMember(target, field.Key, field.Value))
                    {
                        Debug.LogWarning(where + ": " + typeName + " has no field " + field.Key);
                    }
                }
            }
        }

        /// <summary>Reads key=value pairs up to the closing ')'; returns the index after it.</summary>
        private static int ReadArguments(string text, int i, List<KeyValuePair<string, string>> fields)
        {
            StringBuilder current = new StringBuilder();
            bool quoted = false;
            for (; i < text.Length; i++)
            {
                char c = text[i];
                if (c == '"')
                {
                    quoted = !quoted;
                }
                else if (!quoted && (c == ',' || c == ')'))
                {
                    string pair = current.ToString();
                    int eq = pair.IndexOf('=');
                    if (eq > 0)
                    {
                        fields.Add(new KeyValuePair<string, string>(pair.Substring(0, eq).Trim(), pair.Substring(eq + 1).Trim().Trim('"')));
                    }
                    current.Clear();
                    if (c == ')')
                    {
                        return i + 1;
                    }
                    continue;
                }
                current.Append(c);
            }
            return i;
        }

        internal static Type FindComponentType(string name)
        {
            lock (s_types)
            {
                Type found;
                if (s_types.TryGetValue(name, out found))
                {
                    return found;
                }
                List<Assembly> assemblies = new List<Assembly> { typeof(Object).Assembly };
                assemblies.AddRange(AppDomain.CurrentDomain.GetAssemblies());
                foreach (Assembly assembly in assemblies)
                {
                    Type[] types;
                    try
                    {
                        types = assembly.GetTypes();
                    }
                    catch (ReflectionTypeLoadException e)
                    {
                        types = e.Types;
                    }
                    foreach (Type t in types)
                    {
                        if (t != null && (t.Name == name || t.FullName == name) && typeof(Component).IsAssignableFrom(t))
                        {
                            s_types[name] = t;
                            return t;
                        }
                    }
                }
                return null;
            }
        }

        private static bool SetMember(object target, string name, string value)
        {
            Type type = target.GetType();
            PropertyInfo property = type.GetProperty(name, BindingFlags.Instance | BindingFlags.Public);
            if (property != null && property.CanWrite)
            {
                property.SetValue(target, Convert(value, property.PropertyType));
                return true;
            }
            for (Type t = type; t != null; t = t.BaseType)
            {
                FieldInfo field = t.GetField(name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (field != null)
                {
                    field.SetValue(target, Convert(value, field.FieldType));
                    return true;
                }
            }
            return false;
        }

        private static object Convert(string value, Type type)
        {
            if (type == typeof(string))
            {
                return value;
            }
            if (type.IsEnum)
            {
                return Enum.Parse(type, value, true);
            }
            if (type == typeof(Vector2) || type == typeof(Vector3))
            {
                string[] parts = value.Split(';');
                float[] v = new float[3];
                for (int i = 0; i < parts.Length && i < 3; i++)
                {
                    v[i] = float.Parse(parts[i], CultureInfo.InvariantCulture);
                }
                return type == typeof(Vector2) ? (object)new Vector2(v[0], v[1]) : new Vector3(v[0], v[1], v[2]);
            }
            // A field typed as a GameObject, Component or other asset is filled by Resources.Load
            // from a path. It therefore refers to a separately loaded template, never to an object
            // inside the layout being read. A Unity prefab field, by contrast, can point at an
            // object within the same prefab.
            if (typeof(Object).IsAssignableFrom(type))
            {
                return Resources.Load(value, type);
            }
            if (type.IsArray || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)))
            {
                Type element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                string[] parts = value.Length == 0 ? new string[0] : value.Split(';');
                Array array = Array.CreateInstance(element, parts.Length);
                for (int i = 0; i < parts.Length; i++)
                {
                    array.SetValue(Convert(parts[i], element), i);
                }
                return type.IsArray ? (object)array : Activator.CreateInstance(type, new object[] { array });
            }
            return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }
    }
}
