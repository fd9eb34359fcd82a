// Stand-in for the Unity engine (UnityEngine): Resources loading from the build's Assets/Resources folder, assets,
// audio and animation. A view (.view) is plain text, one object a line, two spaces of indent a level:
// `[!]Name Component... [WxH]` — `!` starts inactive, components by type name, WxH the RectTransform size.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text.RegularExpressions;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
        static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Assets", "Resources"); } }

        public static Object Load(string path)
        {
            string file = Path.Combine(Root, path);
            if (File.Exists(file + ".view")) return ParseView(File.ReadAllLines(file + ".view"));
            if (File.Exists(file + ".png")) return new Sprite { name = path };
            if (File.Exists(file + ".wav")) return new AudioClip { name = path, length = WavLength(File.ReadAllBytes(file + ".wav")) };
            return null;
        }

        static GameObject ParseView(string[] lines)
        {
            var stack = new List<GameObject>();
            foreach (string line in lines.Where(l => l.Trim().Length > 0))
            {
                int depth = (line.Length - line.TrimStart().Length) / 2;
                string[] tokens = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
                var g = new GameObject(tokens[0].TrimStart('!'), false);
                foreach (string token in tokens.Skip(1))
                {
                    Match size = Regex.Match(token, @"^(\d+)x(\d+)$");
                    if (size.Success) ((RectTransform)g.transform).sizeDelta = new Vector2(int.Parse(size.Groups[1].Value), int.Parse(size.Groups[2].Value));
                    else g.AddComponent(FindType(token));
                }
                if (tokens[0].StartsWith("!")) g.SetActive(false);
                stack.RemoveRange(depth, stack.Count - depth);
                if (depth > 0) g.transform.SetParent(stack[depth - 1].transform, false);
                stack.Add(g);
            }
            return stack[0];
        }

        static Type FindType(string name)
        {
            if (types.TryGetValue(name, out Type type)) return type;
            type = AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic).SelectMany(a => a.GetExportedTypes())
                .FirstOrDefault(t => t.Name == name && typeof(Component).IsAssignableFrom(t));
            return types[name] = type ?? throw new ArgumentException("Unknown component type in view: " + name);
        }

        static float WavLength(byte[] wav)
        {
            int byteRate = BitConverter.ToInt32(wav, 28);
            for (int i = 12; i + 8 <= wav.Length; i += 8 + BitConverter.ToInt32(wav, i + 4))
                if (wav[i] == 'd' && wav[i + 1] == 'a' && wav[i + 2] == 't' && wav[i + 3] == 'a')
                    return (float)BitConverter.ToInt32(wav, i + 4) / byteRate;
            return 0;
        }
    }

    public class Sprite : Object { }

    public class AudioClip : Object
    {
        public float length { get; internal set; }
    }

    public class Texture2D : Object
    {
        public int width { get; }
        public int height { get; }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }

        /// <summary>A valid PNG of the texture's size, every pixel transparent.</summary>
        public byte[] EncodeToPNG()
        {
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            var header = new MemoryStream();
            header.Write(BigEndian(width)); header.Write(BigEndian(height));
            header.Write(new byte[] { 8, 6, 0, 0, 0 });
            Chunk(png, "IHDR", header.ToArray());
            var data = new MemoryStream();
            using (var z = new ZLibStream(data, CompressionLevel.Optimal, true))
                for (int y = 0; y < height; y++) z.Write(new byte[1 + width * 4]);
            Chunk(png, "IDAT", data.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static byte[] BigEndian(int v) { return new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v }; }

        static void Chunk(Stream png, string type, byte[] data)
        {
            byte[] body = System.Text.Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
            uint crc = 0xFFFFFFFF;
            foreach (byte b in body)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            png.Write(BigEndian(data.Length));
            png.Write(body);
            png.Write(BigEndian((int)~crc));
        }
    }

    /// <summary>Plays nothing: it is playing until its clip's length has passed (looping ones until stopped).</summary>
    public class AudioSource : Behaviour
    {
        double startedAt = double.MinValue;
        public AudioClip clip;
        public float volume = 1, pitch = 1;
        public bool loop;
        public void Play() { startedAt = Time.unscaledTimeAsDouble; }
        public void Stop() { startedAt = double.MinValue; }
        public bool isPlaying
        {
            get { return clip != null && startedAt > double.MinValue && (loop || Time.unscaledTimeAsDouble - startedAt < clip.length); }
        }
    }

    /// <summary>Records the state it was told to play; animates nothing.</summary>
    public class Animator : Behaviour
    {
        public string playing;
        public void Play(string stateName) { playing = stateName; }
    }

    public struct Keyframe
    {
        public float time, value;
        public Keyframe(float time, float value) { this.time = time; this.value = value; }
    }

    /// <summary>A curve through its keys, straight between them.</summary>
    public class AnimationCurve
    {
        public Keyframe[] keys;
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }
        public static AnimationCurve Linear(float t0, float v0, float t1, float v1) { return new AnimationCurve(new Keyframe(t0, v0), new Keyframe(t1, v1)); }
        public static AnimationCurve EaseInOut(float t0, float v0, float t1, float v1) { return Linear(t0, v0, t1, v1); }

        public float Evaluate(float t)
        {
            if (keys.Length == 0) return 0;
            if (t <= keys[0].time) return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
                if (t <= keys[i].time)
                    return Mathf.Lerp(keys[i - 1].value, keys[i].value, (t - keys[i - 1].time) / (keys[i].time - keys[i - 1].time));
            return keys[keys.Length - 1].value;
        }
    }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
}
