// Stand-in for the Unity engine, which can't be had here: the frame loop, scenes, Resources, time,
// input, logging and chance. The host (example/, tests/) registers scenes and Resources, sets the
// input and runs the frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<(Object obj, float time)> destroys = new List<(Object, float)>();
        internal static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        internal static string activeScene;
        internal static string pendingScene;
        internal static bool quit;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Calls a script's method by name, private ones included; an exception is logged and the game goes on.</summary>
        internal static void Call(MonoBehaviour script, string method, params object[] args)
        {
            (Type, string) key = (script.GetType(), method);
            if (!methods.TryGetValue(key, out MethodInfo info))
            {
                methods[key] = info = key.Item1.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            try
            {
                info?.Invoke(script, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException);
            }
        }

        internal static List<MonoBehaviour> Scripts(GameObject gameObject) => gameObject.components.OfType<MonoBehaviour>().ToList();

        internal static void Load(string name)
        {
            foreach (GameObject gameObject in scene.ToList())
            {
                gameObject.Remove(true);
            }
            activeScene = name;
            builders[name]();
        }
    }

    public static class Application
    {
        public static void Quit()
        {
            Engine.quit = true;
        }

        /// <summary>Host: clears the world, time and input, then builds the scene registered under that name.</summary>
        public static void Start(string scene)
        {
            Time.Reset();
            Input.Reset();
            Physics2D.Reset();
            Engine.destroys.Clear();
            Engine.pendingScene = null;
            Engine.quit = false;
            Engine.Load(scene);
        }

        /// <summary>Host: runs one frame; false once Quit has been called.</summary>
        public static bool Frame()
        {
            Time.Next();
            Input.Next();
            List<MonoBehaviour> scripts = Engine.scene.SelectMany(Engine.Scripts).ToList();
            foreach (MonoBehaviour script in scripts.Where(s => !s.started))
            {
                script.started = true;
                Engine.Call(script, "Start");
            }
            Physics2D.Step();
            foreach (string method in new[] { "Update", "LateUpdate" })
            {
                foreach (MonoBehaviour script in scripts.Where(s => s && s.enabled))
                {
                    Engine.Call(script, method);
                }
            }
            foreach ((Object obj, float time) due in Engine.destroys.Where(d => d.time <= Time.time).ToList())
            {
                Engine.destroys.Remove(due);
                if (due.obj is GameObject gameObject && gameObject)
                {
                    gameObject.transform.Attach(null);
                    gameObject.Remove(true);
                }
            }
            if (Engine.pendingScene != null)
            {
                string name = Engine.pendingScene;
                Engine.pendingScene = null;
                Engine.Load(name);
            }
            return !Engine.quit;
        }
    }

    public static class Time
    {
        static double now;

        public static float time => (float)now;

        public static float deltaTime { get; private set; }

        public static float timeScale { get; set; } = 1;

        /// <summary>Each frame is 1/60 s of real time times the time scale.</summary>
        internal static void Next()
        {
            deltaTime = timeScale / 60;
            now += deltaTime;
        }

        internal static void Reset()
        {
            now = 0;
            deltaTime = 0;
            timeScale = 1;
        }
    }

    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static HashSet<string> pressed = new HashSet<string>();
        static HashSet<string> down = new HashSet<string>();

        /// <summary>Set by the host.</summary>
        public static Vector3 mousePosition { get; set; }

        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;

        public static bool GetButtonDown(string buttonName) => down.Contains(buttonName);

        /// <summary>Host: the axis keeps this value until it is set again.</summary>
        public static void SetAxis(string axisName, float value)
        {
            axes[axisName] = value;
        }

        /// <summary>Host: presses a button; GetButtonDown is true for the next frame only.</summary>
        public static void Press(string buttonName)
        {
            pressed.Add(buttonName);
        }

        internal static void Next()
        {
            down = pressed;
            pressed = new HashSet<string>();
        }

        internal static void Reset()
        {
            axes.Clear();
            pressed.Clear();
            down.Clear();
            mousePosition = default;
        }
    }

    public enum CursorLockMode { None, Locked, Confined }

    public static class Cursor
    {
        public static bool visible = true;
        public static CursorLockMode lockState;
    }

    public static class Debug
    {
        /// <summary>Prints the message with the game time.</summary>
        public static void Log(object message)
        {
            Console.WriteLine($"{Time.time,7:F2}  {message}");
        }

        /// <summary>Draws nothing: there is no renderer.</summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color)
        {
        }
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static void InitState(int seed)
        {
            random = new System.Random(seed);
        }

        /// <summary>max is excluded.</summary>
        public static int Range(int min, int max) => random.Next(min, max);

        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static Object Load(string path) => assets.TryGetValue(path, out Object asset) ? asset : null;

        /// <summary>Host: registers an asset under its path; a game object leaves the scene and becomes a prefab.</summary>
        public static void Register(string path, Object asset)
        {
            assets[path] = asset;
            (asset as GameObject)?.Remove(false);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        /// <summary>Host: registers the code that builds a scene.</summary>
        public static void Register(string sceneName, Action build)
        {
            Engine.builders[sceneName] = build;
        }

        /// <summary>The scene's objects are destroyed and the new scene built at the end of the frame.</summary>
        public static void LoadScene(string sceneName)
        {
            Engine.pendingScene = sceneName;
        }

        public static void LoadSceneAsync(string sceneName)
        {
            LoadScene(sceneName);
        }

        public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };
    }
}
