// Stand-in for Unity's engine: Time, Application, Screen, Input, PlayerPrefs, Resources, Debug,
// Handheld, and the enums that the scripts name.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeSinceLevelLoad { get; internal set; }
        public static float timeScale { get; set; }
    }

    public static class Screen
    {
        public static int width { get; internal set; }
        public static int height { get; internal set; }
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }
        public static string loadedLevelName { get; internal set; }
        public static RuntimePlatform platform { get; set; }

        public static void LoadLevel(int index)
        {
            EngineHost.RequestLoad(index.ToString());
        }

        public static void LoadLevel(string name)
        {
            EngineHost.RequestLoad(name);
        }

        public static void OpenURL(string url)
        {
            // This only writes a line of output, whereas Unity opens the link.
            EngineHost.Output("OpenURL " + url);
        }

        public static void Quit()
        {
            EngineHost.Output("Quit");
            EngineHost.QuitRequested = true;
        }
    }

    public struct Touch
    {
        public Vector2 position { get; internal set; }
        public TouchPhase phase { get; internal set; }
    }

    public static class Input
    {
        private class Finger
        {
            public Touch touch;
            public float until;
        }

        internal static readonly HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        private static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        private static readonly List<Finger> fingers = new List<Finger>();
        private static readonly List<Finger> newFingers = new List<Finger>();

        internal static void Reset()
        {
            pendingKeys.Clear();
            axes.Clear();
            keysDown.Clear();
            fingers.Clear();
            newFingers.Clear();
        }

        internal static void AddTouch(Vector2 position, float seconds)
        {
            newFingers.Add(new Finger { touch = new Touch { position = position, phase = TouchPhase.Began }, until = seconds });
        }

        internal static void BeginFrame()
        {
            keysDown.UnionWith(pendingKeys);
            pendingKeys.Clear();
            foreach (Finger f in fingers)
                f.touch = new Touch { position = f.touch.position, phase = TouchPhase.Stationary };
            foreach (Finger f in newFingers)
            {
                f.touch = new Touch { position = f.touch.position, phase = TouchPhase.Began };
                f.until += Time.time - EngineHost.FrameStep * 1.5f;
                fingers.Add(f);
            }
            newFingers.Clear();
        }

        internal static void EndFrame()
        {
            keysDown.Clear();
            // A touch is dropped here without ever reporting Ended, and no touch ever reports
            // Moved. Unity's touches go through both phases.
            fingers.RemoveAll(f => f.until <= Time.time);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return keysDown.Contains(key);
        }

        public static bool GetKey(KeyCode key)
        {
            // This reads the same set as GetKeyDown, so it is true only in the frame the key
            // arrives. Unity's GetKey stays true in every frame the key is held.
            return keysDown.Contains(key);
        }

        public static float GetAxis(string axisName)
        {
            return axes.TryGetValue(axisName, out float value) ? value : 0f;
        }

        public static int touchCount
        {
            get { return fingers.Count; }
        }

        public static Touch GetTouch(int index)
        {
            return fingers[index].touch;
        }
    }

    public static class PlayerPrefs
    {
        private static readonly SortedDictionary<string, string> values = new SortedDictionary<string, string>(StringComparer.Ordinal);

        public static IEnumerable<KeyValuePair<string, string>> All
        {
            get { return values; }
        }

        internal static void Load(string file)
        {
            values.Clear();
            if (file != null && File.Exists(file))
                foreach (string line in File.ReadAllLines(file))
                    if (line.Contains('='))
                        values[line.Substring(0, line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1);
        }

        public static int GetInt(string key)
        {
            return values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : 0;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value.ToString();
        }

        public static string GetString(string key)
        {
            return values.TryGetValue(key, out string v) ? v : "";
        }

        public static void SetString(string key, string value)
        {
            values[key] = value;
        }

        public static void Save()
        {
            if (EngineHost.PrefsFile != null)
                File.WriteAllLines(EngineHost.PrefsFile, values.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class Resources
    {
        private static readonly Dictionary<string, Texture2D> loaded = new Dictionary<string, Texture2D>();

        internal static void Reset()
        {
            loaded.Clear();
        }

        // A PNG under the game's Resources folder becomes a Texture2D of its width and height.
        public static Object Load(string path)
        {
            if (!loaded.TryGetValue(path, out Texture2D texture))
            {
                string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png");
                if (!File.Exists(file))
                    return null;
                byte[] header = new byte[24];
                using (FileStream stream = File.OpenRead(file))
                    stream.ReadExactly(header, 0, 24);
                texture = new Texture2D(BigEndian(header, 16), BigEndian(header, 20)) { name = Path.GetFileName(path) };
                loaded[path] = texture;
            }
            return texture;
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            Object o = Load(path);
            return systemTypeInstance.IsInstanceOfType(o) ? o : null;
        }

        private static int BigEndian(byte[] b, int at)
        {
            return (b[at] << 24) | (b[at + 1] << 16) | (b[at + 2] << 8) | b[at + 3];
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            EngineHost.Output(message == null ? "Null" : message.ToString());
        }

        public static void DrawLine(Vector3 start, Vector3 end, Color color)
        {
        }

        public static void DrawRay(Vector3 start, Vector3 dir, Color color)
        {
        }
    }

    public static class Handheld
    {
        public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style)
        {
            EngineHost.Output("Handheld.SetActivityIndicatorStyle " + style);
        }

        public static void StartActivityIndicator()
        {
            EngineHost.Output("Handheld.StartActivityIndicator");
        }

        public static void StopActivityIndicator()
        {
            EngineHost.Output("Handheld.StopActivityIndicator");
        }
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask)
        {
            return mask.value;
        }

        public static implicit operator LayerMask(int intVal)
        {
            return new LayerMask { value = intVal };
        }

        public static int NameToLayer(string layerName)
        {
            // Every other name gives -1, including Unity's built-in TransparentFX, Water and UI
            // layers.
            return layerName == "Default" ? 0 : layerName == "Ignore Raycast" ? 2 : -1;
        }
    }

    public enum Space { World = 0, Self = 1 }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13
    }

    public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

    public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

    public enum AndroidActivityIndicatorStyle { DontShow = -1, Large = 0, InversedLarge = 1, Small = 2, InversedSmall = 3 }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32,
        FreezeRotationZ = 64, FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
    }

    [Flags]
    public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow
    }
}
