// Stands in for the Unity engine: UnityEngine.Object, with Unity's fake null (a destroyed object
// equals null and is false as a bool), Instantiate as a deep copy and Destroy done at the end of
// the frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;

namespace UnityEngine
{
    public class Object
    {
        private static int s_nextInstanceId;

        private string m_name = string.Empty;
        private int m_instanceId = Interlocked.Increment(ref s_nextInstanceId);
        internal bool m_destroyed;

        public string name
        {
            get { return GetName(); }
            set { SetName(value); }
        }

        internal virtual string GetName()
        {
            return m_name;
        }

        internal virtual void SetName(string value)
        {
            m_name = value;
        }

        public override string ToString()
        {
            return IsNull(this) ? "null" : name + " (" + GetType().FullName + ")";
        }

        public override bool Equals(object other)
        {
            Object otherObject = other as Object;
            if (otherObject == null && other != null)
            {
                return false;
            }
            return this == otherObject;
        }

        public override int GetHashCode()
        {
            return m_instanceId;
        }

        internal static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.m_destroyed;
        }

        public static bool operator ==(Object x, Object y)
        {
            bool xNull = IsNull(x);
            bool yNull = IsNull(y);
            if (xNull || yNull)
            {
                return xNull && yNull;
            }
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        public static implicit operator bool(Object exists)
        {
            return !IsNull(exists);
        }

        public static Object Instantiate(Object original)
        {
            return ObjectCopier.Copy(original);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Object copy = ObjectCopier.Copy(original);
            Transform t = ObjectCopier.TransformOf(copy);
            if (t != null)
            {
                t.position = position;
                t.rotation = rotation;
            }
            return copy;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Instantiate((Object)original);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Instantiate((Object)original, position, rotation);
        }

        public static void Destroy(Object obj)
        {
            if (!IsNull(obj))
            {
                PlayerLoopStandIn.QueueDestroy(obj);
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            // One scene only: nothing is ever unloaded.
        }

        internal Object CloneAsset()
        {
            // This is a shallow copy: arrays, lists and other reference fields of the clone are
            // shared with the original. Unity's Instantiate of such an asset copies its serialized
            // fields anew.
            Object copy = (Object)MemberwiseClone();
            copy.m_instanceId = Interlocked.Increment(ref s_nextInstanceId);
            copy.m_name = m_name + "(Clone)";
            return copy;
        }
    }

    /// <summary>
    /// Instantiate: a deep copy of a GameObject tree and its components. Fields are copied by
    /// value; references to objects inside the copied tree point at their copies; events, delegates
    /// and other containers keep what the copy's own constructor gave them, as Unity does not copy
    /// them.
    /// </summary>
    internal static class ObjectCopier
    {
        internal static Transform TransformOf(Object o)
        {
            GameObject go = o as GameObject;
            if (go != null)
            {
                return go.transform;
            }
            Component c = o as Component;
            return c != null ? c.transform : null;
        }

        internal static Object Copy(Object original)
        {
            if (Object.IsNull(original))
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject go = original as GameObject;
            Component component = original as Component;
            if (go == null && component == null)
            {
                return original.CloneAsset();
            }
            if (go == null)
            {
                go = component.gameObject;
            }

            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CopyTree(go, map);
            copy.name = go.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                {
                    CopyFields(pair.Key, pair.Value, map);
                }
            }
            PlayerLoopStandIn.AddToScene(copy);
            return component != null ? map[component] : copy;
        }

        private static GameObject CopyTree(GameObject original, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(original.name, false);
            copy.layer = original.layer;
            copy.tag = original.tag;
            copy.m_activeSelf = original.m_activeSelf;
            if (original.transform is RectTransform)
            {
                copy.ReplaceTransform(new RectTransform());
            }
            original.transform.CopyValuesTo(copy.transform);
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (Component c in original.m_components)
            {
                if (c is Transform)
                {
                    continue;
                }
                Component cc = ComponentFactory.Create(c.GetType());
                Behaviour b = c as Behaviour;
                if (b != null)
                {
                    ((Behaviour)cc).m_enabled = b.m_enabled;
                }
                copy.Attach(cc);
                map[c] = cc;
            }
            for (int i = 0; i < original.transform.childCount; i++)
            {
                GameObject child = CopyTree(original.transform.GetChild(i).gameObject, map);
                child.transform.m_parent = copy.transform;
                copy.transform.m_children.Add(child.transform);
            }
            return copy;
        }

        private static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                // Every declared instance field is copied here, public or private, serialized or
                // not. Unity's Instantiate copies only the fields it serializes, so the clone's
                // other fields keep what its constructor gave them.
                foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    object value;
                    if (CopyValue(f.GetValue(from), map, out value))
                    {
                        f.SetValue(to, value);
                    }
                }
            }
        }

        private static readonly MethodInfo s_memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        private static bool CopyValue(object value, Dictionary<Object, Object> map, out object result)
        {
            result = value;
            if (value == null || value is string || value.GetType().IsValueType)
            {
                return true;
            }
            Object o = value as Object;
            if (o != null)
            {
                Object mapped;
                if (map.TryGetValue(o, out mapped))
                {
                    result = mapped;
                }
                return true;
            }
            Array array = value as Array;
            if (array != null && array.Rank == 1)
            {
                Array newArray = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    object element;
                    if (CopyValue(array.GetValue(i), map, out element))
                    {
                        newArray.SetValue(element, i);
                    }
                }
                result = newArray;
                return true;
            }
            Type type = value.GetType();
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList newList = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value)
                {
                    object element;
                    newList.Add(CopyValue(item, map, out element) ? element : null);
                }
                result = newList;
                return true;
            }
            if (type.IsDefined(typeof(SerializableAttribute), false) && !(value is Delegate) && !(value is Events.UnityEventBase) && (type.Namespace == null || !type.Namespace.StartsWith("System")))
            {
                // MemberwiseClone is shallow, so lists and object references inside the cloned
                // value stay shared with the original and are not pointed at the copied tree.
                // Unity copies such a serializable class field by field and remaps its references,
                // as it does for a component.
                result = s_memberwiseClone.Invoke(value, null);
                return true;
            }
            // Events, delegates, dictionaries and the like are not copied: the copy keeps its own.
            return false;
        }
    }

    /// <summary>
    /// Creates components the way the engine does: with the type's own (possibly non-public)
    /// parameterless constructor.
    /// </summary>
    internal static class ComponentFactory
    {
        internal static Component Create(Type type)
        {
            if (type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
            {
                return (Component)Activator.CreateInstance(type, true);
            }
            return (Component)RuntimeHelpers.GetUninitializedObject(type);
        }
    }
}
