// Stand-in for the rest of the Unity engine that the project calls: Time, Input, PlayerPrefs,
// Resources, Texture2D, WWW, Animator, Debug and the small types beside them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text.Json;
using System.Threading.Tasks;
using StbImageSharp;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public enum TextureFormat { RGB24 }

    public enum KeyCode { UpArrow, DownArrow }

    public class HideInInspector : Attribute { }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Time
    {
        internal static double now;
        public static float deltaTime;
        public static float fixedDeltaTime = 0.02f;
        public static float timeScale = 1;
        public static float time { get { return (float)now; } }
    }

    public static class Debug
    {
        public static bool isDebugBuild { get { return false; } }

        public static void Log(object message) { Console.WriteLine(message); }
    }

    /// <summary>Keys are named "a", "d", "up" and "down"; Down and Up hold for one frame.</summary>
    public static class Input
    {
        static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();

        static string Name(KeyCode key) { return key == KeyCode.UpArrow ? "up" : "down"; }

        public static bool GetKey(KeyCode key) { return held.Contains(Name(key)); }
        public static bool GetKeyDown(string name) { return down.Contains(name); }
        public static bool GetKeyUp(string name) { return up.Contains(name); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(Name(key)); }

        internal static void Press(string name) { held.Add(name); down.Add(name); }
        internal static void Release(string name) { held.Remove(name); up.Add(name); }

        internal static void EndFrame() { down.Clear(); up.Clear(); }
        internal static void Clear() { held.Clear(); EndFrame(); }
    }

    /// <summary>Kept in PlayerPrefs.txt in the working directory, one "key=value" a line.</summary>
    public static class PlayerPrefs
    {
        const string File = "PlayerPrefs.txt";
        static Dictionary<string, string> prefs;

        static Dictionary<string, string> Prefs
        {
            get
            {
                if (prefs == null)
                    prefs = System.IO.File.Exists(File)
                        ? System.IO.File.ReadAllLines(File).Where(l => l.Contains('=')).ToDictionary(l => l.Split('=')[0], l => l.Split('=')[1])
                        : new Dictionary<string, string>();
                return prefs;
            }
        }

        public static bool HasKey(string key) { return Prefs.ContainsKey(key); }
        public static int GetInt(string key) { return HasKey(key) ? int.Parse(Prefs[key], CultureInfo.InvariantCulture) : 0; }
        public static float GetFloat(string key) { return HasKey(key) ? float.Parse(Prefs[key], CultureInfo.InvariantCulture) : 0; }
        public static void SetInt(string key, int value) { Prefs[key] = value.ToString(CultureInfo.InvariantCulture); }
        public static void SetFloat(string key, float value) { Prefs[key] = value.ToString("R", CultureInfo.InvariantCulture); }
        public static void DeleteAll() { Prefs.Clear(); }

        public static void Save()
        {
            System.IO.File.WriteAllLines(File, Prefs.Select(p => p.Key + "=" + p.Value));
        }
    }

    /// <summary>Reads Resources/ under the program's folder: .json, .png, .jpg and .prefab files.</summary>
    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
        static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        public static Object Load(string path)
        {
            string file = new[] { ".png", ".jpg", ".prefab" }.Select(e => Path.Combine(Root, path + e)).FirstOrDefault(System.IO.File.Exists);
            return file == null ? null : LoadFile(file, typeof(Object));
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            string folder = Path.Combine(Root, path);
            if (!Directory.Exists(folder)) return new T[0];
            return Directory.GetFiles(folder).OrderBy(f => f, StringComparer.Ordinal).Select(f => LoadFile(f, typeof(T))).OfType<T>().ToArray();
        }

        static Object LoadFile(string file, Type type)
        {
            if (loaded.ContainsKey(file)) return loaded[file];
            Object asset;
            string name = Path.GetFileNameWithoutExtension(file);
            switch (Path.GetExtension(file))
            {
                case ".json":
                    asset = (Object)JsonSerializer.Deserialize(System.IO.File.ReadAllText(file), type, new JsonSerializerOptions { IncludeFields = true });
                    asset.name = name;
                    MethodInfo onEnable = type.GetMethod("OnEnable", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                    if (onEnable != null) onEnable.Invoke(asset, null);
                    break;
                case ".prefab":
                    asset = new GameObject(name, false);
                    break;
                default:
                    ImageInfo? image = ImageInfo.FromStream(new MemoryStream(System.IO.File.ReadAllBytes(file)));
                    asset = image == null ? null : new Texture2D(image.Value.Width, image.Value.Height) { name = name };
                    break;
            }
            loaded[file] = asset;
            return asset;
        }

        internal static void Clear() { loaded.Clear(); }
    }

    public class Texture2D : Object
    {
        public int width { get; internal set; }
        public int height { get; internal set; }

        public Texture2D(int width, int height) { this.width = width; this.height = height; }

        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
    }

    /// <summary>Downloads file:// and http://localhost URLs.</summary>
    public class WWW
    {
        readonly Task<byte[]> download;

        public WWW(string url)
        {
            download = url.StartsWith("file://") ? Task.FromResult(System.IO.File.ReadAllBytes(new Uri(url).LocalPath))
                : new HttpClient().GetByteArrayAsync(url);
        }

        public bool isDone { get { return download.IsCompleted; } }

        /// <summary>The texture takes the image's size; a failed download or no image leaves it as it is.</summary>
        public void LoadImageIntoTexture(Texture2D texture)
        {
            ImageInfo? image = download.IsCompletedSuccessfully ? ImageInfo.FromStream(new MemoryStream(download.Result)) : null;
            if (image == null) return;
            texture.width = image.Value.Width;
            texture.height = image.Value.Height;
        }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, int> integers = new Dictionary<string, int>();

        /// <summary>The last trigger set; readable by the host.</summary>
        public string lastTrigger;

        public void SetInteger(string name, int value) { integers[name] = value; }
        public int GetInteger(string name) { return integers.TryGetValue(name, out int value) ? value : 0; }
        public void SetTrigger(string name) { lastTrigger = name; }
    }
}
