// Stand-in for the Unity engine's player loop, time, input and scene loading: no engine runs here,
// so EngineLoop runs the frames that Unity would and holds the scene, the coroutines and the pending
// destroys and loads. The example and the tests call Reset, Prefab, Holds and Run, and play the
// keyboard and mouse through Input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineLoop
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static string sceneToLoad;
        internal static Scene activeScene;
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<(Object target, double at)> destroys = new List<(Object, double)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        /// <summary>Time runs in steps of a float fixedDeltaTime; a wait ends within this much of its end.</summary>
        const double Tolerance = 1e-6;
        static double time;
        static int frame;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public double resumeAt;
            public int frame;
        }

        /// <summary>Clears the world, time and input, as between two tests.</summary>
        public static void Reset()
        {
            objects.Clear();
            routines.Clear();
            destroys.Clear();
            sceneToLoad = null;
            activeScene = new Scene();
            time = frame = 0;
            Time.time = Time.deltaTime = 0;
            Time.timeScale = 1;
            Input.Clear();
            Physics2D.Clear();
            SceneManager.Clear();
            Application.quitRequested = false;
        }

        /// <summary>An object kept out of the scene (no calls, no contacts, not found by tag) for Instantiate to copy.</summary>
        public static GameObject Prefab(string name, params Type[] components)
        {
            return new GameObject(name, false, components);
        }

        /// <summary>Whether the scene still holds the object, that is, it was not destroyed.</summary>
        public static bool Holds(GameObject obj)
        {
            return objects.Contains(obj);
        }

        /// <summary>
        /// Each frame lasts fixedDeltaTime of scaled time: Start for the components that have not
        /// started, then FixedUpdate and the physics step while timeScale > 0, then Update, then
        /// coroutines, then destroys and the scene load.
        /// </summary>
        public static void Run(int frames)
        {
            for (int i = 0; i < frames; i++)
            {
                frame++;
                Input.NextFrame();
                Time.deltaTime = Time.fixedDeltaTime * Time.timeScale;
                time += Time.deltaTime;
                Time.time = (float)time;
                foreach (Component component in Live().ToList())
                {
                    if (component.started || !component.gameObject.active) continue;
                    component.started = true;
                    Send(component, "Start", null);
                }
                if (Time.timeScale > 0)
                {
                    Broadcast("FixedUpdate");
                    Physics2D.Step();
                }
                Broadcast("Update");
                foreach (Routine routine in routines.ToList())
                {
                    GameObject obj = routine.owner.gameObject;
                    if (routine.owner.destroyed || obj.destroyed || !obj.active)
                        routines.Remove(routine);
                    else if (routine.frame < frame && time + Tolerance >= routine.resumeAt && !Advance(routine))
                        routines.Remove(routine);
                }
                EndOfFrame();
            }
        }

        internal static IEnumerable<Component> Live()
        {
            return objects.Where(o => o.active).SelectMany(o => o.components);
        }

        internal static void Destroy(Object target, float seconds)
        {
            destroys.Add((target, time + seconds));
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var routine = new Routine { owner = owner, body = body };
            if (Advance(routine)) routines.Add(routine);
        }

        /// <summary>Calls the component's method of that name, private or public, with or without its parameter.</summary>
        internal static void Send(Component component, string message, object value)
        {
            Type type = component.GetType();
            if (!methods.TryGetValue((type, message), out MethodInfo method))
            {
                for (Type declaring = type; declaring != null && method == null; declaring = declaring.BaseType)
                {
                    method = declaring.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == message && m.GetParameters().Length <= 1);
                }
                methods[(type, message)] = method;
            }
            if (method == null) return;
            try
            {
                method.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        static void Broadcast(string message)
        {
            foreach (Component component in Live().ToList())
            {
                if (component.gameObject.active && !component.gameObject.destroyed) Send(component, message, null);
            }
        }

        /// <summary>Runs the routine to its next yield: WaitForSeconds resumes after that much scaled time, anything else next frame.</summary>
        static bool Advance(Routine routine)
        {
            if (!routine.body.MoveNext()) return false;
            routine.frame = frame;
            routine.resumeAt = time + (routine.body.Current is WaitForSeconds wait ? wait.seconds : 0);
            return true;
        }

        static void EndOfFrame()
        {
            foreach ((Object target, double at) due in destroys.Where(d => d.at <= time + Tolerance).ToList())
            {
                destroys.Remove(due);
                Remove(due.target);
            }
            if (sceneToLoad == null) return;
            objects.Where(o => !o.kept).ToList().ForEach(Remove);
            activeScene = new Scene { name = sceneToLoad };
            sceneToLoad = null;
            SceneManager.Loaded(activeScene);
        }

        /// <summary>OnDestroy goes to the components that were awake.</summary>
        static void Remove(Object target)
        {
            if (target == null || target.destroyed) return;
            target.destroyed = true;
            if (target is GameObject obj)
            {
                objects.Remove(obj);
                foreach (Component component in obj.components.Where(c => c.awoken)) Send(component, "OnDestroy", null);
            }
            else if (target is Component component)
            {
                component.gameObject.components.Remove(component);
                if (component.awoken) Send(component, "OnDestroy", null);
            }
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float fixedDeltaTime = 0.02f;
        public static float timeScale = 1f;
    }

    public enum KeyCode { Alpha0, Alpha1, Alpha2, Alpha3, C, E, O, R, Tab, Escape, LeftShift, LeftControl, F1, F2, F3, F4, F5, F6, F7 }

    /// <summary>The keyboard and mouse, played by the example and the tests.</summary>
    public static class Input
    {
        static readonly HashSet<string> held = new HashSet<string>();
        static readonly HashSet<string> pressed = new HashSet<string>();
        static readonly HashSet<string> down = new HashSet<string>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        /// <summary>In pixels of the fixed screen (see Camera).</summary>
        public static Vector3 mousePosition;

        public static float GetAxisRaw(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0f;
        public static bool GetKey(KeyCode key) => held.Contains(key.ToString());
        public static bool GetKeyDown(KeyCode key) => down.Contains(key.ToString());
        public static bool GetButtonDown(string buttonName) => down.Contains(buttonName);

        /// <summary>Holds a key (a KeyCode's name) or a button ("Fire1") until released; it is down in the next frame only.</summary>
        public static void Hold(string keyOrButton)
        {
            if (held.Add(keyOrButton)) pressed.Add(keyOrButton);
        }

        public static void SetAxis(string axisName, float value)
        {
            axes[axisName] = value;
        }

        /// <summary>Lets go of every key and button and centres the axes.</summary>
        public static void ReleaseAll()
        {
            held.Clear();
            axes.Clear();
        }

        internal static void NextFrame()
        {
            down.Clear();
            down.UnionWith(pressed);
            pressed.Clear();
        }

        internal static void Clear()
        {
            ReleaseAll();
            pressed.Clear();
            down.Clear();
            mousePosition = new Vector3();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    /// <summary>A load takes effect at the end of the frame; the stand-in holds no scene content.</summary>
    public static class SceneManager
    {
        /// <summary>The example's hook: it builds a scene's objects when that scene becomes active.</summary>
        public static event Action<Scene> sceneLoaded;

        public static Scene GetActiveScene() => EngineLoop.activeScene;

        public static void LoadScene(string sceneName)
        {
            EngineLoop.sceneToLoad = sceneName;
        }

        public static void LoadSceneAsync(string sceneName)
        {
            LoadScene(sceneName);
        }

        internal static void Loaded(Scene scene)
        {
            sceneLoaded?.Invoke(scene);
        }

        internal static void Clear()
        {
            sceneLoaded = null;
        }
    }
}
