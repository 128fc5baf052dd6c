// Stand-in for the Unity engine: the player loop that the host drives (Engine is the stand-in's own,
// not Unity API), with the time, input, quit and scene loading that the scripts read from it.
namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new();
        internal static readonly List<(MonoBehaviour target, string method, float due)> invokes = new();
        internal static HashSet<KeyCode> down = new(), up = new();
        internal static int? pending;
        static readonly HashSet<KeyCode> pressed = new();
        static Action[] scenes;

        public static bool Running { get; internal set; }

        // Takes one scene builder per build index and loads scene 0 at time 0.
        public static void Start(params Action[] builders)
        {
            scenes = builders;
            Running = true;
            Time.time = 0;
            pressed.Clear();
            down.Clear();
            Load(0);
        }

        // The key is down in the next frame and up in the one after.
        public static void Press(KeyCode key) => pressed.Add(key);

        public static void Frame(float dt)
        {
            Time.deltaTime = dt;
            Time.time += dt;
            up = down;
            down = new HashSet<KeyCode>(pressed);
            pressed.Clear();
            var behaviours = objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
            foreach (var behaviour in behaviours.Where(b => !b.started))
            {
                behaviour.started = true;
                behaviour.Call("Start");
            }
            foreach (var behaviour in behaviours)
                behaviour.Call("Update");
            foreach (var invoke in invokes.Where(i => i.due <= Time.time).OrderBy(i => i.due).ToList())
            {
                invokes.Remove(invoke);
                invoke.target.Call(invoke.method);
            }
            if (pending is int index)
                Load(index);
        }

        static void Load(int index)
        {
            pending = null;
            objects.Clear();
            invokes.Clear();
            scenes[index]();
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public enum KeyCode
    {
        LeftArrow,
        RightArrow,
        Space,
        Escape
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Engine.down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => Engine.up.Contains(key);
    }

    public static class Application
    {
        public static void Quit() => Engine.Running = false;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int buildIndex) => Engine.pending = buildIndex;
    }
}
