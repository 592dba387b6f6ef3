// Stands in for the Unity engine's player loop. Not a Unity API: the host (stubs/Player) and tests
// drive the engine through this class.
//
// RunFrame() runs one frame on the calling thread: Start for components that have not started,
// Update, FixedUpdate (as many fixed steps as the frame's time holds), coroutines and Invoke
// timers, LateUpdate, OnGUI, then the Destroy calls of the frame (with OnDisable/OnDestroy). Time
// advances by DeltaTime each frame. Message methods are found by reflection, public or private,
// on the component's class and its bases. An exception in one callback is logged and the loop
// goes on, as in Unity. Every engine callback runs on the thread that calls RunFrame.
// Reset() drops the whole scene (for tests). The settings below are set by the host before the
// first frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public static class PlayerLoopStandIn
    {
        /// <summary>Folder that Resources.Load reads (default: Resources beside the program).</summary>
        public static string ResourcesRoot { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");
        /// <summary>Application.persistentDataPath (default: ./persistent).</summary>
        public static string PersistentDataPath { get; set; } = Path.GetFullPath("persistent");
        /// <summary>Application.streamingAssetsPath (default: StreamingAssets beside the program).</summary>
        public static string StreamingAssetsPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
        /// <summary>Application.platform.</summary>
        public static RuntimePlatform Platform { get; set; } = RuntimePlatform.WindowsPlayer;
        /// <summary>Seconds that each frame adds to Time.time.</summary>
        public static float DeltaTime { get; set; } = 1f / 30f;
        /// <summary>Set by Application.Quit; the host ends when it sees it.</summary>
        public static bool QuitRequested { get; set; }

        private static readonly List<GameObject> s_roots = new List<GameObject>();
        private static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
        private static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        private static readonly List<InvokeEntry> s_invokes = new List<InvokeEntry>();
        private static readonly List<Object> s_destroys = new List<Object>();
        private static readonly List<IPlayed> s_played = new List<IPlayed>();
        private static readonly Dictionary<string, MethodInfo> s_messages = new Dictionary<string, MethodInfo>();
        private static float s_fixedTimeAccumulated;

        private class InvokeEntry
        {
            public MonoBehaviour owner;
            public string methodName;
            public float dueTime;
        }

        public static void RunFrame()
        {
            Time.BeginFrame(DeltaTime);
            foreach (MonoBehaviour b in s_behaviours.ToArray())
            {
                if (!b.m_started && b.isActiveAndEnabled)
                {
                    b.m_started = true;
                    // SendMessage's return value is dropped, so a Start declared as IEnumerator
                    // only builds its iterator and its body never runs here, whereas Unity runs
                    // such a Start as a coroutine.
                    SendMessage(b, "Start");
                }
            }
            // Update is broadcast before the fixed steps below, whereas Unity runs a frame's
            // FixedUpdate calls before its Update.
            Broadcast("Update");
            s_fixedTimeAccumulated += DeltaTime;
            // Nothing caps how many fixed steps one frame takes: with DeltaTime 1 and
            // fixedDeltaTime 0.125 a frame runs eight FixedUpdate passes, whereas Unity limits the
            // time fed to fixed steps by Time.maximumDeltaTime.
            while (Time.fixedDeltaTime > 0f && s_fixedTimeAccumulated >= Time.fixedDeltaTime)
            {
                s_fixedTimeAccumulated -= Time.fixedDeltaTime;
                Time.s_inFixedStep = true;
                Broadcast("FixedUpdate");
                Time.s_inFixedStep = false;
            }
            RunInvokes();
            foreach (Coroutine c in s_coroutines.ToArray())
            {
                c.Resume();
            }
            foreach (IPlayed p in s_played.ToArray())
            {
                Call(p.Advance);
            }
            Broadcast("LateUpdate");
            GUIStandIn.BeginPass();
            // OnGUI is broadcast once a frame inside a single GUI pass, whereas Unity calls OnGUI
            // at least twice a frame, for its layout and repaint events, and again for input
            // events.
            Broadcast("OnGUI");
            GUIStandIn.EndPass();
            ProcessDestroys();
        }

        public static void Reset()
        {
            foreach (GameObject go in SceneObjects())
            {
                go.m_destroyed = true;
                foreach (Component c in go.m_components)
                {
                    c.m_destroyed = true;
                }
            }
            s_roots.Clear();
            s_behaviours.Clear();
            s_coroutines.Clear();
            s_invokes.Clear();
            s_destroys.Clear();
            s_played.Clear();
            Resources.ClearCache();
            s_fixedTimeAccumulated = 0f;
            QuitRequested = false;
            GUIStandIn.Reset();
            Time.Reset();
        }

        // ---- scene ----

        internal static IEnumerable<GameObject> SceneObjects()
        {
            foreach (GameObject root in s_roots.ToArray())
            {
                foreach (GameObject go in Walk(root))
                {
                    yield return go;
                }
            }
        }

        private static IEnumerable<GameObject> Walk(GameObject go)
        {
            yield return go;
            foreach (Transform child in go.transform.m_children.ToArray())
            {
                foreach (GameObject g in Walk(child.gameObject))
                {
                    yield return g;
                }
            }
        }

        /// <summary>Puts a new object tree into the scene as a root: registers its behaviours and wakes the active ones.</summary>
        internal static void AddToScene(GameObject root)
        {
            foreach (GameObject go in Walk(root))
            {
                go.m_inScene = true;
                foreach (Component c in go.m_components)
                {
                    MonoBehaviour b = c as MonoBehaviour;
                    if (b != null)
                    {
                        s_behaviours.Add(b);
                    }
                }
            }
            s_roots.Add(root);
            RefreshActivation(root);
        }

        internal static void MoveInHierarchy(Transform t, Transform newParent)
        {
            if (t.m_parent != null)
            {
                t.m_parent.m_children.Remove(t);
            }
            else
            {
                s_roots.Remove(t.gameObject);
            }
            t.m_parent = newParent;
            if (newParent != null)
            {
                newParent.m_children.Add(t);
            }
            else if (t.gameObject.m_inScene)
            {
                s_roots.Add(t.gameObject);
            }
        }

        internal static void ComponentAdded(Component c)
        {
            MonoBehaviour b = c as MonoBehaviour;
            if (b != null)
            {
                s_behaviours.Add(b);
                RefreshEnabled(b);
            }
        }

        /// <summary>Awake on first activation, OnEnable/OnDisable when a behaviour's active-and-enabled state changes.</summary>
        internal static void RefreshActivation(GameObject go)
        {
            if (!go.m_inScene)
            {
                return;
            }
            foreach (Component c in go.m_components.ToArray())
            {
                Behaviour b = c as Behaviour;
                if (b != null)
                {
                    RefreshEnabled(b);
                }
            }
            foreach (Transform child in go.transform.m_children.ToArray())
            {
                RefreshActivation(child.gameObject);
            }
        }

        internal static void RefreshEnabled(Behaviour b)
        {
            MonoBehaviour mb = b as MonoBehaviour;
            if (mb == null || !b.m_gameObject.m_inScene || b.m_destroyed)
            {
                return;
            }
            bool active = b.m_gameObject.activeInHierarchy;
            if (active && !b.m_awoken)
            {
                b.m_awoken = true;
                SendMessage(mb, "Awake");
            }
            bool enabled = active && b.m_enabled && !b.m_destroyed;
            if (b.m_awoken && enabled != b.m_onEnableCalled)
            {
                b.m_onEnableCalled = enabled;
                SendMessage(mb, enabled ? "OnEnable" : "OnDisable");
            }
            if (!active)
            {
                StopCoroutines(mb);
            }
        }

        // ---- destroy ----

        internal static void QueueDestroy(Object obj)
        {
            GameObject go = obj as GameObject;
            Component c = obj as Component;
            bool inScene = go != null ? go.m_inScene : c != null && c.m_gameObject != null && c.m_gameObject.m_inScene;
            if (!inScene)
            {
                DestroyNow(obj);
                return;
            }
            s_destroys.Add(obj);
        }

        private static void ProcessDestroys()
        {
            // Destroy calls made by OnDestroy are done in the same frame.
            while (s_destroys.Count > 0)
            {
                Object[] objects = s_destroys.ToArray();
                s_destroys.Clear();
                foreach (Object obj in objects)
                {
                    DestroyNow(obj);
                }
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.m_destroyed)
            {
                return;
            }
            GameObject go = obj as GameObject;
            if (go != null)
            {
                List<GameObject> tree = new List<GameObject>(Walk(go));
                foreach (GameObject g in tree)
                {
                    foreach (Component c in g.m_components.ToArray())
                    {
                        DestroyComponentCallbacks(c);
                    }
                }
                if (go.transform.m_parent != null)
                {
                    go.transform.m_parent.m_children.Remove(go.transform);
                }
                s_roots.Remove(go);
                foreach (GameObject g in tree)
                {
                    foreach (Component c in g.m_components)
                    {
                        c.m_destroyed = true;
                    }
                    g.m_destroyed = true;
                }
                return;
            }
            Component component = obj as Component;
            if (component is Transform)
            {
                Debug.LogError("Destroying the transform component is not allowed.");
                return;
            }
            if (component != null)
            {
                DestroyComponentCallbacks(component);
                if (component.m_gameObject != null)
                {
                    component.m_gameObject.m_components.Remove(component);
                }
            }
            obj.m_destroyed = true;
        }

        private static void DestroyComponentCallbacks(Component c)
        {
            MonoBehaviour b = c as MonoBehaviour;
            if (b != null)
            {
                StopCoroutines(b);
                CancelInvoke(b, null);
                if (b.m_onEnableCalled)
                {
                    b.m_onEnableCalled = false;
                    SendMessage(b, "OnDisable");
                }
                if (b.m_awoken)
                {
                    SendMessage(b, "OnDestroy");
                }
                s_behaviours.Remove(b);
            }
            if (c is IPlayed)
            {
                s_played.Remove((IPlayed)c);
            }
        }

        // ---- messages ----

        private static void Broadcast(string message)
        {
            foreach (MonoBehaviour b in s_behaviours.ToArray())
            {
                if (b.m_started && b.isActiveAndEnabled)
                {
                    SendMessage(b, message);
                }
            }
        }

        /// <summary>Calls the parameterless message method of that name if the behaviour's class has one.</summary>
        internal static object SendMessage(MonoBehaviour b, string message)
        {
            MethodInfo method = FindMessage(b.GetType(), message);
            if (method == null)
            {
                return null;
            }
            object result = null;
            Call(() => result = method.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null), b);
            return result;
        }

        private static MethodInfo FindMessage(Type type, string message)
        {
            string key = type.AssemblyQualifiedName + ":" + message;
            MethodInfo method;
            if (!s_messages.TryGetValue(key, out method))
            {
                method = FindMethod(type, message, 0);
                s_messages[key] = method;
            }
            return method;
        }

        /// <summary>
        /// A method by name, public or private, on the type or its bases (up to MonoBehaviour);
        /// parameterCount -1 takes 0 or 1 parameters.
        /// </summary>
        internal static MethodInfo FindMethod(Type type, string name, int parameterCount)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    int count = m.GetParameters().Length;
                    if (m.Name == name && (count == parameterCount || (parameterCount == -1 && count <= 1)))
                    {
                        return m;
                    }
                }
            }
            return null;
        }

        /// <summary>Runs an engine callback; an exception is logged and the loop goes on.</summary>
        internal static void Call(Action callback, Object context = null)
        {
            try
            {
                callback();
            }
            catch (Exception e)
            {
                Debug.LogException(e, context);
            }
        }

        internal static void StartPlaying(IPlayed p)
        {
            if (!s_played.Contains(p))
            {
                s_played.Add(p);
            }
        }

        // ---- Invoke ----

        internal static void AddInvoke(MonoBehaviour owner, string methodName, float time)
        {
            s_invokes.Add(new InvokeEntry { owner = owner, methodName = methodName, dueTime = Time.time + time });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string methodName)
        {
            s_invokes.RemoveAll(e => ReferenceEquals(e.owner, owner) && (methodName == null || e.methodName == methodName));
        }

        internal static bool IsInvoking(MonoBehaviour owner, string methodName)
        {
            return s_invokes.Exists(e => ReferenceEquals(e.owner, owner) && (methodName == null || e.methodName == methodName));
        }

        private static void RunInvokes()
        {
            foreach (InvokeEntry e in s_invokes.ToArray())
            {
                if (e.owner.m_destroyed)
                {
                    s_invokes.Remove(e);
                    continue;
                }
                if (e.dueTime > Time.time || !s_invokes.Contains(e))
                {
                    continue;
                }
                s_invokes.Remove(e);
                MethodInfo method = FindMethod(e.owner.GetType(), e.methodName, 0);
                if (method == null)
                {
                    Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.methodName + " couldn't be called.");
                    continue;
                }
                Call(() => method.Invoke(e.owner, BindingFlags.DoNotWrapExceptions, null, null, null), e.owner);
            }
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null)
            {
                throw new NullReferenceException("routine is null");
            }
            // The owner's active state is not checked, so the coroutine is registered and takes
            // its first step even on an inactive object, whereas Unity logs an error and does not
            // start it.
            Coroutine c = new Coroutine(owner, routine);
            s_coroutines.Add(c);
            c.Step();
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine c in s_coroutines.ToArray())
            {
                if (ReferenceEquals(c.m_owner, owner))
                {
                    c.Finish();
                }
            }
        }

        internal static void RemoveCoroutine(Coroutine c)
        {
            s_coroutines.Remove(c);
        }
    }
}
