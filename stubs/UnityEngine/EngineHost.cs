// Stand-in for Unity's engine: the player loop that Unity runs, driven by a host program (the example
// or the tests): scenes, frames, messages, Invoke, coroutines, Destroy, and the host's input and output.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Runs an imitation of Unity's player loop for a host program. Reset clears all state,
    /// RegisterScene stores scene builders, and LoadScene or a queued request destroys every object
    /// and then runs a builder. Each Frame advances time, wakes and starts scripts, then runs
    /// Update, due Invoke calls, coroutines, animation, physics and OnGUI. It then applies due
    /// destroys and finally loads any requested scene.
    /// </summary>
    public static class EngineHost
    {
        internal class Pending
        {
            public MonoBehaviour target;
            public string method;
            public float due;
        }

        public struct GuiDraw
        {
            public string kind;
            public Rect rect;
            public string label;

            public override string ToString()
            {
                return kind + " " + rect + " " + label;
            }
        }

        // Seconds of game time a frame takes.
        public const float FrameStep = 0.02f;

        // Where the engine's lines go: what scripts print, sounds, scene loads, OpenURL and Quit.
        public static Action<string> Output = Console.WriteLine;

        // The file that PlayerPrefs.Save writes and the start reads; null keeps them in memory only.
        public static string PrefsFile;

        public static bool QuitRequested { get; internal set; }

        public static List<GuiDraw> LastScreen { get; private set; } = new List<GuiDraw>();

        internal static bool building;
        internal static readonly List<Pending> invokes = new List<Pending>();
        private static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        private static readonly Dictionary<int, string> sceneNames = new Dictionary<int, string>();
        private static readonly Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        private static string pendingScene;
        private static long frames, levelFrames;

        // Starts afresh: time 0, no objects, the given screen and platform, PlayerPrefs read from PrefsFile.
        public static void Reset(int screenWidth = 800, int screenHeight = 480, RuntimePlatform platform = RuntimePlatform.Android)
        {
            foreach (GameObject g in objects)
                g.destroyed = true;
            objects.Clear();
            invokes.Clear();
            coroutines.Clear();
            destroys.Clear();
            sceneNames.Clear();
            sceneBuilders.Clear();
            pendingScene = null;
            QuitRequested = false;
            LastScreen = new List<GuiDraw>();
            Screen.width = screenWidth;
            Screen.height = screenHeight;
            Application.platform = platform;
            Time.time = Time.timeSinceLevelLoad = Time.deltaTime = 0f;
            frames = 0;
            Time.timeScale = 1f;
            Input.Reset();
            Physics.Reset();
            Resources.Reset();
            PlayerPrefs.Load(PrefsFile);
        }

        // Registers a scene of the build list under its index and name; build creates its objects.
        public static void RegisterScene(int index, string name, Action build)
        {
            sceneNames[index] = name;
            sceneBuilders[name] = build;
        }

        // Loads a scene now, by build index or name.
        public static void LoadScene(string indexOrName)
        {
            RequestLoad(indexOrName);
            LoadPending();
        }

        internal static void RequestLoad(string indexOrName)
        {
            if (int.TryParse(indexOrName, out int index) && sceneNames.ContainsKey(index))
                indexOrName = sceneNames[index];
            if (sceneBuilders.ContainsKey(indexOrName))
                pendingScene = indexOrName;
            else
                Debug.Log("Level '" + indexOrName + "' couldn't be loaded because it has not been added to the build settings.");
        }

        private static void LoadPending()
        {
            string name = pendingScene;
            pendingScene = null;
            foreach (GameObject g in objects.ToList())
                DestroyNow(g);
            objects.Clear();
            invokes.Clear();
            coroutines.Clear();
            destroys.Clear();
            Physics.Reset();
            Application.loadedLevelName = name;
            Application.loadedLevel = sceneNames.FirstOrDefault(p => p.Value == name, new KeyValuePair<int, string>(-1, name)).Key;
            Time.timeSinceLevelLoad = 0f;
            levelFrames = 0;
            Output("Loaded scene " + Application.loadedLevel + " \"" + name + "\"");
            building = true;
            try
            {
                sceneBuilders[name]();
            }
            finally
            {
                building = false;
            }
        }

        // Makes an object an asset, like a prefab: it is not in the scene, and Instantiate copies it.
        public static GameObject Prefab(GameObject gameObject)
        {
            gameObject.prefab = true;
            return gameObject;
        }

        public static IEnumerable<GameObject> ActiveObjects()
        {
            return objects.Where(g => g.inScene && g.activeInHierarchy).ToList();
        }

        // Runs one frame, as Unity's player loop does.
        public static void Frame()
        {
            Time.deltaTime = FrameStep;
            // Time advances by FrameStep on every frame whatever Time.timeScale holds, and
            // deltaTime is never scaled; in Unity, timeScale scales both Time.time and
            // Time.deltaTime, and real frames vary in length.
            Time.time = (float)(++frames * (double)FrameStep);
            Time.timeSinceLevelLoad = (float)(++levelFrames * (double)FrameStep);
            Input.BeginFrame();
            // Only Awake, Start, Update and OnGUI are sent during a frame, and OnGUI only once;
            // Unity also sends messages such as FixedUpdate, LateUpdate, OnEnable and OnDestroy,
            // and calls OnGUI several times per frame for its layout and repaint events.
            foreach (MonoBehaviour m in Behaviours())
                if (!m.awoken)
                    Awake(m);
            foreach (MonoBehaviour m in Behaviours())
                if (m.enabled && !m.started && !m.destroyed)
                {
                    m.started = true;
                    Call(m, "Start");
                }
            foreach (MonoBehaviour m in Behaviours())
                if (m.enabled && m.started && Live(m))
                    Call(m, "Update");
            RunInvokes();
            RunCoroutines();
            foreach (Animation a in Components<Animation>())
                a.Tick(FrameStep);
            // Physics steps once per frame, after Update, by the frame's length; Unity runs its
            // fixed physics steps before Update, as many per frame as fixed time requires.
            Physics.Step(FrameStep);
            GUI.BeginFrame();
            foreach (MonoBehaviour m in Behaviours())
                if (m.enabled && m.started && Live(m))
                    Call(m, "OnGUI");
            LastScreen = GUI.EndFrame();
            foreach (KeyValuePair<Object, float> d in destroys.Where(d => d.Value <= Time.time).ToList())
            {
                destroys.Remove(d);
                DestroyNow(d.Key);
            }
            objects.RemoveAll(g => g.destroyed);
            Input.EndFrame();
            if (pendingScene != null)
                LoadPending();
        }

        // The application pauses, as when the device leaves the game.
        public static void Pause()
        {
            foreach (MonoBehaviour m in Behaviours())
                Call(m, "OnApplicationPause", true);
        }

        public static void PressKey(KeyCode key) { Input.pendingKeys.Add(key); }
        public static void SetAxis(string axis, float value) { Input.axes[axis] = value; }
        public static void Touch(Vector2 position, float seconds) { Input.AddTouch(position, seconds); }
        public static void Click(Vector2 guiPoint) { GUI.pendingClick = guiPoint; }

        internal static void Register(GameObject g)
        {
            objects.Add(g);
        }

        private static bool Live(Component c)
        {
            return !c.destroyed && c.gameObject.inScene && c.gameObject.activeInHierarchy;
        }

        private static List<MonoBehaviour> Behaviours()
        {
            return Components<MonoBehaviour>();
        }

        internal static List<T> Components<T>() where T : Component
        {
            return ActiveObjects().SelectMany(g => g.components.OfType<T>()).ToList();
        }

        internal static void Awake(MonoBehaviour m)
        {
            m.awoken = true;
            Call(m, "Awake");
        }

        internal static void AwakeTree(GameObject g)
        {
            if (!building && g.inScene && g.activeInHierarchy)
                foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour>())
                    if (!m.awoken)
                        Awake(m);
            foreach (Transform child in g.transform.children)
                AwakeTree(child.gameObject);
        }

        // Calls a script's message method by name, whatever its access; false when it has none.
        internal static bool Call(MonoBehaviour m, string method, params object[] args)
        {
            Type type = m.GetType();
            if (!methods.TryGetValue((type, method), out MethodInfo info))
            {
                for (Type t = type; info == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    info = t.GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                methods[(type, method)] = info;
            }
            if (info == null)
                return false;
            try
            {
                object result = info.Invoke(m, info.GetParameters().Length == args.Length ? args : null);
                if (result is System.Collections.IEnumerator routine)
                    m.StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                Exception inner = e.InnerException;
                Output(inner.GetType().FullName + ": " + inner.Message + " (" + type.Name + "." + method + ")");
            }
            return true;
        }

        private static void RunInvokes()
        {
            for (Pending due; (due = invokes.Where(p => p.due <= Time.time).OrderBy(p => p.due).FirstOrDefault()) != null; )
            {
                invokes.Remove(due);
                if (Live(due.target))
                    Call(due.target, due.method);
            }
        }

        internal static void Resume(Coroutine c)
        {
            coroutines.Remove(c);
            bool more;
            try
            {
                more = c.routine.MoveNext();
            }
            catch (Exception e)
            {
                Output(e.GetType().FullName + ": " + e.Message + " (" + c.owner.GetType().Name + " coroutine)");
                return;
            }
            if (!more)
                return;
            // Any yielded value other than WaitForSeconds resumes on the next frame, because the
            // next Time.time always passes half a step; in Unity, yielding a started Coroutine
            // waits until that coroutine ends.
            c.resumeAt = c.routine.Current is WaitForSeconds w ? Time.time + w.seconds : Time.time + FrameStep / 2;
            coroutines.Add(c);
        }

        private static void RunCoroutines()
        {
            foreach (Coroutine c in coroutines.Where(c => c.resumeAt <= Time.time).ToList())
                if (Live(c.owner))
                    Resume(c);
        }

        internal static void ScheduleDestroy(Object obj, float at)
        {
            destroys.Add(new KeyValuePair<Object, float>(obj, at));
        }

        private static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
                return;
            obj.destroyed = true;
            if (obj is GameObject g)
            {
                foreach (Component c in g.components)
                    c.destroyed = true;
                foreach (Transform child in g.transform.children.ToList())
                    DestroyNow(child.gameObject);
                g.transform.SetParent(null, false);
            }
            else if (obj is Component c)
            {
                c.gameObject.components.Remove(c);
            }
        }
    }
}
