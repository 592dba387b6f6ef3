// Stands in for the Unity engine: Animation, Animator and AudioSource as plain state. Nothing moves
// and nothing sounds: a clip "plays" for its length (or up to its last event), its events fire
// through the components' methods of that name as its time passes, and then it ends.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>A component that the frame loop advances while it plays.</summary>
    internal interface IPlayed
    {
        void Advance();
    }

    /// <summary>Serializable so that Instantiate gives the copy its own states (clips shared).</summary>
    [System.Serializable]
    public sealed class AnimationState
    {
        internal float m_lastEventTime;

        internal AnimationState(AnimationClip clip, string name)
        {
            this.clip = clip;
            this.name = name;
        }

        public AnimationClip clip { get; private set; }
        internal string name { get; private set; }
        public bool enabled { get; set; }
        public float time { get; set; }
        public float weight { get; set; }
        public float speed { get; set; } = 1f;

        public float length
        {
            get { return clip.length; }
        }
    }

    public sealed class Animation : Behaviour, IEnumerable, IPlayed
    {
        private readonly List<AnimationState> m_states = new List<AnimationState>();
        private AnimationClip m_clip;

        public bool playAutomatically { get; set; } = true;

        public AnimationClip clip
        {
            get { return m_clip; }
            set
            {
                m_clip = value;
                if (value != null && this[value.name] == null)
                {
                    AddClip(value, value.name);
                }
            }
        }

        public AnimationState this[string name]
        {
            get { return m_states.Find(s => s.name == name); }
        }

        public bool isPlaying
        {
            get { return m_states.Exists(s => s.enabled); }
        }

        public void AddClip(AnimationClip clip, string newName)
        {
            m_states.RemoveAll(s => s.name == newName);
            m_states.Add(new AnimationState(clip, newName));
        }

        /// <summary>The clip of that name; a clip the layout does not hold is a blank placeholder (missing art).</summary>
        public AnimationClip GetClip(string name)
        {
            // A name with no clip gets a blank placeholder clip here, where Unity's GetClip
            // returns null.
            if (this[name] == null)
            {
                AnimationClip placeholder = new AnimationClip();
                placeholder.name = name;
                AddClip(placeholder, name);
            }
            return this[name].clip;
        }

        public bool Play(string animation)
        {
            AnimationState state = this[animation];
            // An unknown name still plays a placeholder and Play returns true, where Unity returns
            // false and plays nothing.
            if (state == null)
            {
                GetClip(animation);
                state = this[animation];
            }
            foreach (AnimationState s in m_states)
            {
                s.enabled = false;
            }
            state.time = 0f;
            state.m_lastEventTime = -1f;
            state.enabled = true;
            state.weight = 1f;
            PlayerLoopStandIn.StartPlaying(this);
            return true;
        }

        public void CrossFade(string animation)
        {
            // Switches at once with no fade, where Unity blends over 0.3 seconds by default.
            Play(animation);
        }

        public void Stop()
        {
            foreach (AnimationState s in m_states)
            {
                s.enabled = false;
                s.time = 0f;
            }
        }

        /// <summary>
        /// Does nothing here, where Unity applies the current states' poses to the object.
        /// </summary>
        public void Sample()
        {
        }

        public IEnumerator GetEnumerator()
        {
            return new List<AnimationState>(m_states).GetEnumerator();
        }

        void IPlayed.Advance()
        {
            if (!isActiveAndEnabled)
            {
                return;
            }
            foreach (AnimationState s in m_states.ToArray())
            {
                if (!s.enabled)
                {
                    continue;
                }
                s.time += Time.deltaTime * s.speed;
                float end = s.clip.PlayedLength;
                foreach (AnimationEvent e in s.clip.events)
                {
                    if (e.time > s.m_lastEventTime && e.time <= s.time)
                    {
                        SendAnimationEvent(gameObject, e);
                    }
                }
                s.m_lastEventTime = s.time;
                if (s.time >= end)
                {
                    if (s.clip.wrapMode == WrapMode.Loop)
                    {
                        s.time = end > 0f ? s.time % end : 0f;
                        s.m_lastEventTime = -1f;
                    }
                    else
                    {
                        s.enabled = false;
                    }
                }
            }
        }

        /// <summary>Calls the event's function on every behaviour of the object that has it (SendMessage).</summary>
        internal static void SendAnimationEvent(GameObject target, AnimationEvent e)
        {
            foreach (MonoBehaviour b in target.GetComponents<MonoBehaviour>())
            {
                MethodInfo method = PlayerLoopStandIn.FindMethod(b.GetType(), e.functionName, -1);
                if (method == null)
                {
                    continue;
                }
                object[] args = null;
                ParameterInfo[] parameters = method.GetParameters();
                if (parameters.Length == 1)
                {
                    System.Type type = parameters[0].ParameterType;
                    args = new object[] { type == typeof(AnimationEvent) ? e : type == typeof(string) ? e.stringParameter : type == typeof(int) ? e.intParameter : type == typeof(float) ? (object)e.floatParameter : e.objectReferenceParameter };
                }
                PlayerLoopStandIn.Call(() => method.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null), b);
            }
        }
    }

    public struct AnimatorClipInfo
    {
        public AnimationClip clip { get; internal set; }
    }

    public sealed class Animator : Behaviour
    {
        private AnimationClip m_current;

        /// <summary>
        /// Sets nothing here, where Unity sets the trigger parameter of that name on the
        /// controller.
        /// </summary>
        public void SetTrigger(string name)
        {
        }

        public void CrossFade(string stateName, float normalizedTransitionDuration, int layer)
        {
            // The transition time and layer are ignored, and the reported clip is a blank one
            // named after the state, where Unity blends to that state and reports the clips it
            // holds.
            m_current = new AnimationClip();
            m_current.name = stateName;
        }

        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex)
        {
            if (m_current == null)
            {
                return new AnimatorClipInfo[0];
            }
            AnimatorClipInfo info = new AnimatorClipInfo();
            info.clip = m_current;
            return new AnimatorClipInfo[] { info };
        }
    }

    public sealed class AudioSource : Behaviour, IPlayed
    {
        internal bool m_playing;

        public AudioClip clip { get; set; }
        public float pitch { get; set; } = 1f;
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }
        public float time { get; set; }

        public void Play()
        {
            time = 0f;
            m_playing = clip != null;
            PlayerLoopStandIn.StartPlaying(this);
        }

        public void Stop()
        {
            m_playing = false;
            time = 0f;
        }

        void IPlayed.Advance()
        {
            if (!m_playing || !isActiveAndEnabled)
            {
                return;
            }
            time += Time.deltaTime * pitch;
            if (time >= clip.length)
            {
                if (loop && clip.length > 0f)
                {
                    time %= clip.length;
                }
                else
                {
                    Stop();
                }
            }
        }
    }
}
