// Stands in for the Unity engine: asset types. Nothing is drawn or decoded: a texture or sprite is
// a size, a font measures a character as half its size (a wide character as its full size).
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        private readonly byte[] m_bytes;

        public TextAsset() : this(new byte[0])
        {
        }

        public TextAsset(string text) : this(Encoding.UTF8.GetBytes(text))
        {
        }

        internal TextAsset(byte[] bytes)
        {
            m_bytes = bytes;
        }

        public byte[] bytes
        {
            get { return m_bytes; }
        }

        public string text
        {
            get { return Encoding.UTF8.GetString(m_bytes); }
        }

        public override string ToString()
        {
            return text;
        }
    }

    public class Texture : Object
    {
        public int width { get; set; } = 1;
        public int height { get; set; } = 1;
    }

    public sealed class Texture2D : Texture
    {
    }

    public sealed class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
        }

        /// <summary>
        /// Does nothing; Unity frees the texture's hardware resources here.
        /// </summary>
        public void Release()
        {
        }
    }

    public sealed class Sprite : Object
    {
        internal Texture2D texture { get; set; } = new Texture2D();

        public Rect textureRect
        {
            // Always the whole texture from its origin; Unity gives the area the sprite takes
            // within its texture, which for a packed sprite is only part of it.
            get { return new Rect(0f, 0f, texture.width, texture.height); }
        }
    }

    public class Material : Object
    {
        public Texture mainTexture { get; set; }
        public Vector2 mainTextureOffset { get; set; }
        public Vector2 mainTextureScale { get; set; } = new Vector2(1f, 1f);
    }

    public enum FontStyle
    {
        Normal = 0,
        Bold = 1,
        Italic = 2,
        BoldAndItalic = 3
    }

    public struct CharacterInfo
    {
        public int advance { get; set; }
    }

    public sealed class Font : Object
    {
        public void RequestCharactersInTexture(string characters, int size, FontStyle style)
        {
        }

        /// <summary>
        /// Always returns true, so every character counts as present even if it was never
        /// requested; Unity returns false for a character that is not in the font texture.
        /// </summary>
        public bool GetCharacterInfo(char ch, out CharacterInfo info, int size)
        {
            info = new CharacterInfo();
            info.advance = ch < 0x2E80 ? size / 2 : size;
            return true;
        }
    }

    public sealed class AudioClip : Object
    {
        public float length { get; internal set; }
    }

    public enum WrapMode
    {
        Default = 0,
        Once = 1,
        Loop = 2
    }

    public sealed class AnimationEvent
    {
        public float time { get; set; }
        public string functionName { get; set; }
        public string stringParameter { get; set; }
        public float floatParameter { get; set; }
        public int intParameter { get; set; }
        public Object objectReferenceParameter { get; set; }
    }

    public sealed class AnimationClip : Object
    {
        private AnimationEvent[] m_events = new AnimationEvent[0];

        /// <summary>A blank clip (missing art) lasts one second, so what waits for it can be seen.</summary>
        public float length { get; internal set; } = 1f;
        public WrapMode wrapMode { get; set; }

        public AnimationEvent[] events
        {
            get { return (AnimationEvent[])m_events.Clone(); }
            set { m_events = value != null ? (AnimationEvent[])value.Clone() : new AnimationEvent[0]; }
        }

        public void AddEvent(AnimationEvent evt)
        {
            AnimationEvent[] events = new AnimationEvent[m_events.Length + 1];
            m_events.CopyTo(events, 0);
            events[m_events.Length] = evt;
            m_events = events;
        }

        /// <summary>The clip's length, or its last event's time when that is later.</summary>
        internal float PlayedLength
        {
            get
            {
                float end = length;
                foreach (AnimationEvent e in m_events)
                {
                    end = e.time > end ? e.time : end;
                }
                return end;
            }
        }
    }
}
