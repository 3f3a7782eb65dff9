// Stand-in for the Unity engine (not a rebuild): camera, sprites, textures, fonts, sound, gizmos
// and the animator. Nothing is drawn or played; what the scripts read back is kept.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        /// <summary>The live camera tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (Object c in FindObjectsOfType(typeof(Camera)))
                    if (((Camera)c).CompareTag("MainCamera")) return (Camera)c;
                return null;
            }
        }

        public int pixelWidth { get { return Screen.width; } }
        public int pixelHeight { get { return Screen.height; } }
    }

    public enum TextureFormat { RGB24 }

    /// <summary>Blank pixels; EncodeToPNG writes a real PNG and LoadImage reads its size back.</summary>
    public class Texture2D : Object
    {
        public int width, height;

        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }

        public void ReadPixels(Rect source, int destX, int destY) { }
        public void Apply() { }

        public byte[] EncodeToPNG()
        {
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            byte[] header = new byte[13];
            BigEndian(header, 0, width);
            BigEndian(header, 4, height);
            header[8] = 8;
            header[9] = 2;
            Chunk(png, "IHDR", header);
            MemoryStream pixels = new MemoryStream();
            using (ZLibStream zlib = new ZLibStream(pixels, CompressionLevel.Fastest))
            {
                byte[] row = new byte[1 + width * 3];
                for (int y = 0; y < height; y++) zlib.Write(row, 0, row.Length);
            }
            Chunk(png, "IDAT", pixels.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        public bool LoadImage(byte[] data)
        {
            if (data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return false;
            width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
            height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
            return true;
        }

        static void BigEndian(byte[] buffer, int offset, int value)
        {
            for (int i = 0; i < 4; i++) buffer[offset + i] = (byte)(value >> (24 - 8 * i));
        }

        static void Chunk(Stream png, string type, byte[] data)
        {
            byte[] head = new byte[8];
            BigEndian(head, 0, data.Length);
            for (int i = 0; i < 4; i++) head[4 + i] = (byte)type[i];
            uint crc = 0xFFFFFFFF;
            for (int i = 4; i < 8 + data.Length; i++)
            {
                crc ^= i < 8 ? head[i] : data[i - 8];
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            byte[] tail = new byte[4];
            BigEndian(tail, 0, (int)~crc);
            png.Write(head, 0, 8);
            png.Write(data, 0, data.Length);
            png.Write(tail, 0, 4);
        }
    }

    public class Sprite : Object
    {
        public Bounds bounds;

        /// <summary>Bounds in units: the rect's size over the pixels per unit.</summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
        {
            return new Sprite { name = texture.name, bounds = new Bounds(new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0f)) };
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public enum FontStyle { Normal }

    public struct CharacterInfo
    {
        public int advance;
    }

    /// <summary>A plain font: every character advances half the font size.</summary>
    public class Font : Object
    {
        public Font(string name) { this.name = name; }

        public void RequestCharactersInTexture(string characters, int size, FontStyle style) { }

        public bool GetCharacterInfo(char ch, out CharacterInfo info, int size, FontStyle style)
        {
            info = new CharacterInfo { advance = size / 2 };
            return true;
        }
    }

    public static class Gizmos
    {
        public static Color color;
        public static void DrawSphere(Vector3 center, float radius) { }
    }

    public class AudioClip : Object
    {
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name };
        }
    }

    /// <summary>Logs what it plays.</summary>
    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) { Debug.Log("Sound: " + (clip == null ? "none" : clip.name)); }
    }

    public struct AnimatorStateInfo
    {
        internal string m_Name;
        public float normalizedTime;

        public bool IsName(string name) { return name == m_Name || name == "Base Layer." + m_Name; }
    }

    /// <summary>
    /// Records the current state and its normalized time. The clips' animation events are set per
    /// trigger or state by the host and sent on the next frame to the object's scripts.
    /// </summary>
    public class Animator : Behaviour
    {
        internal Dictionary<string, List<KeyValuePair<string, int>>> m_Events = new Dictionary<string, List<KeyValuePair<string, int>>>();
        internal AnimatorStateInfo m_State;
        static List<KeyValuePair<int, Action>> s_Due = new List<KeyValuePair<int, Action>>();

        public void SetTrigger(string name) { Raise(name); }

        public void Play(string stateName, int layer, float normalizedTime)
        {
            m_State = new AnimatorStateInfo { m_Name = stateName, normalizedTime = normalizedTime };
            Raise(stateName);
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return m_State; }

        void Raise(string key)
        {
            List<KeyValuePair<string, int>> events;
            if (!m_Events.TryGetValue(key, out events)) return;
            foreach (KeyValuePair<string, int> e in events)
            {
                KeyValuePair<string, int> sent = e;
                s_Due.Add(new KeyValuePair<int, Action>(Time.frameCount + 1, () =>
                {
                    if (this && gameObject.m_WasLive) gameObject.SendMessage(sent.Key, sent.Value);
                }));
            }
        }

        internal static void SendEvents()
        {
            foreach (KeyValuePair<int, Action> due in s_Due.FindAll(d => d.Key <= Time.frameCount))
            {
                s_Due.Remove(due);
                due.Value();
            }
        }

        internal static void Clear() { s_Due.Clear(); }
    }
}
