// Stand-in for the Unity engine's runtime services: Time, Debug, PlayerPrefs, Application, Screen, Input, and the
// attributes and yield instructions the scripts use.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }

    /// <summary>Simulated: a frame is 1/60 s; deltaTime follows timeScale, realtimeSinceStartup does not.</summary>
    public static class Time
    {
        public const float FrameLength = 1f / 60f;
        internal static bool inFixedStep;
        public static float timeScale = 1f;
        public static float time { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static int frameCount { get; private set; }
        /// <summary>
        /// Fixed at 0.02 with no setter, whereas Unity lets scripts change fixedDeltaTime.
        /// </summary>
        public static float fixedDeltaTime { get { return 0.02f; } }
        public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : FrameLength * timeScale; } }

        internal static void Advance()
        {
            frameCount++;
            realtimeSinceStartup += FrameLength;
            time += FrameLength * timeScale;
        }
    }

    /// <summary>Writes to standard error.</summary>
    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine("[log] " + message); }
        public static void LogWarning(object message) { Console.Error.WriteLine("[warning] " + message); }
        public static void LogError(object message) { Console.Error.WriteLine("[error] " + message); }
    }

    /// <summary>Kept in a file under persistentDataPath.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, string>();
                if (File.Exists(FilePath))
                    foreach (string line in File.ReadAllLines(FilePath))
                    {
                        int tab = line.IndexOf('\t');
                        if (tab > 0) values[Uri.UnescapeDataString(line.Substring(0, tab))] = Uri.UnescapeDataString(line.Substring(tab + 1));
                    }
                return values;
            }
        }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue)
        {
            string v;
            int i;
            // A value stored with SetString is returned here when it parses as an integer; Unity
            // keeps the two types apart and gives the default.
            return Values.TryGetValue(key, out v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out i) ? i : defaultValue;
        }
        public static string GetString(string key) { return GetString(key, string.Empty); }
        public static string GetString(string key, string defaultValue) { string v; return Values.TryGetValue(key, out v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { Values[key] = value.ToString(CultureInfo.InvariantCulture); }
        public static void SetString(string key, string value) { Values[key] = value ?? string.Empty; }
        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(FilePath, Values.Select(p => Uri.EscapeDataString(p.Key) + "\t" + Uri.EscapeDataString(p.Value)));
        }
    }

    public enum RuntimePlatform { OSXEditor, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer }

    public static class Application
    {
        static string dataFolder = Path.Combine(Path.GetTempPath(), "game-data");

        /// <summary>The device's storage, for a host to set before the first scene loads.</summary>
        public static string DataFolder { get { return dataFolder; } set { dataFolder = Path.GetFullPath(value); } }
        public static string ExternalStorageDirectory { get { return Path.Combine(dataFolder, "storage"); } }
        public static string identifier = "com.example.game";

        /// <summary>
        /// Always reports Android, whichever machine runs the code.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        /// <summary>Four folders below the external storage folder, as on the device.</summary>
        public static string persistentDataPath { get { return ExternalStorageDirectory + "/Android/data/" + identifier + "/files"; } }

        public static void LoadLevel(int index) { Host.RequestLoad(index); }
        public static void LoadLevel(string name) { Host.RequestLoad(name); }
        /// <summary>
        /// Only logs the URL; Unity hands it to the system to open.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
        /// <summary>
        /// Only logs and sets a flag for the host; Unity ends the application.
        /// </summary>
        public static void Quit() { Debug.Log("Application.Quit"); Host.QuitRequested = true; }

        /// <summary>Writes a blank PNG of the screen's size; a relative path is taken from persistentDataPath.</summary>
        public static void CaptureScreenshot(string path)
        {
            string full = Path.GetFullPath(Path.IsPathRooted(path) ? path : Path.Combine(persistentDataPath, path));
            Directory.CreateDirectory(Path.GetDirectoryName(full));
            File.WriteAllBytes(full, Png.Blank(Screen.width, Screen.height));
        }
    }

    static class Png
    {
        internal static byte[] Blank(int width, int height)
        {
            var raw = new MemoryStream();
            using (var z = new ZLibStream(raw, CompressionLevel.Fastest, true))
            {
                var row = new byte[1 + width * 3];
                for (int i = 1; i < row.Length; i++) row[i] = 255;
                for (int y = 0; y < height; y++) z.Write(row, 0, row.Length);
            }
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            var header = new byte[13];
            Big(header, 0, width);
            Big(header, 4, height);
            header[8] = 8;
            header[9] = 2;
            Chunk(png, "IHDR", header);
            Chunk(png, "IDAT", raw.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        internal static int Size(byte[] png, int offset) { return png[offset] << 24 | png[offset + 1] << 16 | png[offset + 2] << 8 | png[offset + 3]; }
        static void Big(byte[] b, int o, int v) { b[o] = (byte)(v >> 24); b[o + 1] = (byte)(v >> 16); b[o + 2] = (byte)(v >> 8); b[o + 3] = (byte)v; }

        static void Chunk(Stream s, string type, byte[] data)
        {
            var b = new byte[4];
            Big(b, 0, data.Length);
            s.Write(b, 0, 4);
            byte[] body = System.Text.Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
            s.Write(body, 0, body.Length);
            uint crc = 0xffffffff;
            foreach (byte x in body)
            {
                crc ^= x;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xedb88320 ^ (crc >> 1) : crc >> 1;
            }
            Big(b, 0, (int)~crc);
            s.Write(b, 0, 4);
        }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1080;
        public static int height { get; private set; } = 1920;
        /// <summary>
        /// The fullscreen argument is ignored; Unity applies it along with the size.
        /// </summary>
        public static void SetResolution(int w, int h, bool fullscreen) { width = w; height = h; }
    }

    /// <summary>Touch state, set by the host for one frame at a time.</summary>
    public static class Input
    {
        static bool down, up;
        public static Vector3 mousePosition { get; private set; }
        /// <summary>
        /// Only button 0 is simulated, so other buttons always read false; Unity tracks buttons 1
        /// and 2 as well.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
        public static void Touch(Vector3 position, bool pressed) { mousePosition = position; if (pressed) down = true; else up = true; }
        internal static void EndFrame() { down = up = false; }
    }
}
