// Stand-in for Unity's engine: legacy Animation and the Animator, audio (each sound played writes a
// line with its clip's name: the stand-in's speaker), textures, fonts, and the immediate-mode GUI, which
// records what each pass draws instead of rendering it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's legacy Animation, Animator, audio, textures and immediate-mode GUI without
    /// playing or drawing anything. Animation states only track time. Each sound with a clip writes
    /// its clip name to EngineHost.Output, and GUI calls record every drawn element for
    /// EngineHost.Frame to collect.
    /// </summary>
    public class AnimationClip : Object
    {
        public float length;
        public WrapMode wrapMode;

        public AnimationClip(string name, float length, WrapMode wrapMode)
        {
            this.name = name;
            this.length = length;
            this.wrapMode = wrapMode;
        }
    }

    public class AnimationState
    {
        public AnimationClip clip { get; internal set; }
        public string name { get; internal set; }
        public float speed = 1f;
        public int layer;
        internal float time;
        internal bool playing;
    }

    public class Animation : Behaviour, IEnumerable
    {
        private List<AnimationState> states = new List<AnimationState>();

        public void AddClip(AnimationClip clip, string newName)
        {
            states.Add(new AnimationState { clip = clip, name = newName });
        }

        internal override void OnCloned()
        {
            states = states.Select(s => new AnimationState { clip = s.clip, name = s.name, speed = s.speed, layer = s.layer }).ToList();
        }

        public AnimationState this[string name]
        {
            get { return states.FirstOrDefault(s => s.name == name); }
        }

        public bool isPlaying
        {
            get { return states.Any(s => s.playing); }
        }

        public bool IsPlaying(string name)
        {
            AnimationState state = this[name];
            return state != null && state.playing;
        }

        public bool Play(string animation)
        {
            return Play(animation, PlayMode.StopSameLayer);
        }

        // Stops the clips of the same layer (or all), and plays this one from the start unless it is
        // playing already.
        public bool Play(string animation, PlayMode mode)
        {
            AnimationState state = this[animation];
            if (state == null)
            {
                Debug.Log("The animation state " + animation + " could not be played because it couldn't be found!");
                return false;
            }
            foreach (AnimationState other in states)
                if (other != state && (mode == PlayMode.StopAll || other.layer == state.layer))
                    other.playing = false;
            if (!state.playing)
            {
                state.playing = true;
                state.time = 0f;
            }
            return true;
        }

        public void Stop(string name)
        {
            AnimationState state = this[name];
            if (state != null)
                state.playing = false;
        }

        public void Stop()
        {
            foreach (AnimationState s in states)
                s.playing = false;
        }

        // A clip that plays once stops after its length; Loop and ClampForever keep playing.
        internal void Tick(float dt)
        {
            foreach (AnimationState s in states.Where(s => s.playing))
            {
                s.time += dt * s.speed;
                // Only Loop and ClampForever keep playing, so PingPong stops after one length here
                // although Unity repeats it forever; states advance their time only and move no
                // transforms.
                if (s.time >= s.clip.length && s.clip.wrapMode != WrapMode.Loop && s.clip.wrapMode != WrapMode.ClampForever)
                    s.playing = false;
            }
        }

        public IEnumerator GetEnumerator()
        {
            return states.GetEnumerator();
        }
    }

    public class Animator : Behaviour
    {
        private Dictionary<string, bool> bools = new Dictionary<string, bool>();

        internal override void OnCloned()
        {
            bools = new Dictionary<string, bool>(bools);
        }

        public void SetBool(string name, bool value)
        {
            // Any name is stored, whether declared or not; Unity's Animator sets only the
            // parameters its controller declares and logs a warning for others.
            bools[name] = value;
        }

        public bool GetBool(string name)
        {
            return bools.TryGetValue(name, out bool value) && value;
        }
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float minDistance = 1f;

        public bool isPlaying { get; private set; }

        internal static void Sound(AudioClip clip)
        {
            if (clip != null)
                EngineHost.Output("sound " + clip.name);
        }

        public void Play()
        {
            // isPlaying stays true until Stop, even after the clip's length has passed; in Unity
            // it turns false when a clip that does not loop ends.
            isPlaying = clip != null;
            Sound(clip);
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public void PlayOneShot(AudioClip clip)
        {
            Sound(clip);
        }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            Sound(clip);
        }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            Sound(clip);
        }
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class Font : Object
    {
    }

    public class GUIText : Behaviour
    {
    }

    [Serializable]
    public class GUIStyleState
    {
        public Texture2D background;
        public Color textColor;
    }

    [Serializable]
    public class GUIStyle
    {
        public string name = "";
        public GUIStyleState normal = new GUIStyleState();
        public GUIStyleState hover = new GUIStyleState();
        public GUIStyleState active = new GUIStyleState();
        public int fontSize;
        public Font font;
        public FontStyle fontStyle;
    }

    public class GUISkin : Object
    {
        public GUIStyle[] customStyles = new GUIStyle[0];
    }

    public static class GUI
    {
        public static GUISkin skin;

        internal static Vector2? pendingClick;
        private static Vector2? click;
        private static List<EngineHost.GuiDraw> drawn = new List<EngineHost.GuiDraw>();
        private static readonly Stack<Vector2> groups = new Stack<Vector2>();

        internal static void BeginFrame()
        {
            click = pendingClick;
            pendingClick = null;
            drawn = new List<EngineHost.GuiDraw>();
            groups.Clear();
        }

        internal static List<EngineHost.GuiDraw> EndFrame()
        {
            click = null;
            return drawn;
        }

        private static Rect Place(Rect position)
        {
            Vector2 offset = groups.Count == 0 ? Vector2.zero : groups.Peek();
            return new Rect(position.x + offset.x, position.y + offset.y, position.width, position.height);
        }

        private static void Record(string kind, Rect position, string label)
        {
            drawn.Add(new EngineHost.GuiDraw { kind = kind, rect = Place(position), label = label });
        }

        private static string Label(string text, GUIStyle style)
        {
            if (!string.IsNullOrEmpty(text))
                return "\"" + text + "\"";
            return style != null && style.normal.background != null ? style.normal.background.name : style != null ? style.name : "";
        }

        public static void DrawTexture(Rect position, Texture image)
        {
            DrawTexture(position, image, ScaleMode.StretchToFill, true, 0f);
        }

        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect)
        {
            if (image == null)
                throw new ArgumentNullException("texture");
            Record("texture", position, image.name);
        }

        // True when this frame's click falls in the button; the first button that takes it uses it up.
        public static bool Button(Rect position, string text, GUIStyle style)
        {
            Record("button", position, Label(text, style));
            if (click == null || !Place(position).Contains(click.Value))
                return false;
            click = null;
            return true;
        }

        public static void Box(Rect position, string text, GUIStyle style)
        {
            Record("box", position, Label(text, style));
        }

        public static void BeginGroup(Rect position)
        {
            Rect placed = Place(position);
            groups.Push(new Vector2(placed.x, placed.y));
        }

        public static void EndGroup()
        {
            groups.Pop();
        }
    }
}
