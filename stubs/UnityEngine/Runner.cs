// Stand-in for the Unity engine's player loop: scenes, frames, messages, coroutines, keys, and a
// print of the active objects with what each shows.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Runner
    {
        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public double wake;
            public int frame;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static readonly List<Routine> routines = new List<Routine>();
        internal static int active, pending = -1;
        internal static double time;
        static int frame;
        static bool loading;
        public static bool Quit;

        public static void Reset()
        {
            objects.ForEach(g => g.destroyed = true);
            components.ForEach(c => c.destroyed = true);
            objects.Clear();
            components.Clear();
            scenes.Clear();
            keys.Clear();
            routines.Clear();
            pending = -1;
            time = 0;
            Quit = false;
            Time.timeScale = 1;
            Screen.width = 1920;
            Screen.height = 1080;
            Application.reachability = null;
        }

        public static void AddScene(string name, Action build)
        {
            scenes.Add((name, build));
        }

        /// <summary>Keeps the object out of the scene, as a prefab: no messages until it is cloned.</summary>
        public static void Prefab(GameObject gameObject)
        {
            gameObject.prefab = true;
        }

        /// <summary>Loads the first scene and runs its first frame.</summary>
        public static void Start()
        {
            pending = 0;
            Load();
            Frame();
        }

        public static void Press(KeyCode key)
        {
            keys.Add(key);
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds * 30); i++) Frame();
        }

        public static void Frame()
        {
            frame++;
            // Every frame lasts a fixed thirtieth of a second of scaled time, so Run(1) gives 30
            // frames. In Unity, deltaTime is the measured length of the previous frame.
            Time.deltaTime = Time.timeScale / 30f;
            var scripts = components.OfType<MonoBehaviour>().ToList();
            StartScripts(scripts);
            foreach (var script in scripts.Where(s => Live(s) && s.started)) Call(script, "Update");
            foreach (var routine in routines.ToList())
            {
                if (routine.owner.destroyed || !routine.owner.gameObject.activeInHierarchy) routines.Remove(routine);
                else if (routine.frame < frame && routine.wake <= time) Step(routine);
            }
            // Playback advances by scaled time multiplied by pitch, so a timeScale of 0 freezes
            // it. In Unity, AudioSource playback does not follow Time.timeScale.
            foreach (var audio in components.OfType<AudioSource>().Where(a => a.isPlaying && Live(a)))
                audio.time += Time.deltaTime * audio.pitch;
            time += Time.deltaTime;
            keys.Clear();
            if (pending >= 0) Load();
        }

        static void StartScripts(List<MonoBehaviour> scripts)
        {
            foreach (var script in scripts.Where(s => Live(s) && !s.started))
            {
                script.started = true;
                Call(script, "Start");
            }
        }

        static bool Live(Behaviour behaviour)
        {
            return !behaviour.destroyed && behaviour.enabled && behaviour.gameObject.activeInHierarchy;
        }

        static void Load()
        {
            foreach (var root in objects.Where(g => g.transform.parent == null && !g.kept).ToList()) root.DestroyTree();
            active = pending;
            pending = -1;
            int first = objects.Count;
            loading = true;
            scenes[active].build();
            loading = false;
            foreach (var root in objects.Skip(first).Where(g => g.transform.parent == null).ToList()) Activate(root);
            // Start runs before anything else can reach the new scene, as in Unity's next frame.
            StartScripts(components.OfType<MonoBehaviour>().ToList());
        }

        internal static void Activate(GameObject gameObject)
        {
            if (loading || !gameObject.activeInHierarchy) return;
            foreach (var script in gameObject.components.OfType<MonoBehaviour>().ToList()) Wake(script);
            foreach (var child in gameObject.transform.children.ToList()) Activate(child.gameObject);
        }

        internal static void Wake(MonoBehaviour script)
        {
            if (loading) return;
            if (!script.awoken)
            {
                script.awoken = true;
                Call(script, "Awake");
            }
            if (script.enabled && !script.destroyed) Call(script, "OnEnable");
        }

        /// <summary>Sends a message: a method with no parameters, public or not, found along the base types.</summary>
        internal static void Call(MonoBehaviour script, string method)
        {
            for (var type = script.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
            {
                var found = type.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
                if (found != null)
                {
                    Safe(() => found.Invoke(script, null));
                    return;
                }
            }
        }

        /// <summary>Runs script code; an exception is printed and the frame goes on, as in Unity's console.</summary>
        public static void Safe(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                var error = e is TargetInvocationException ? e.InnerException : e;
                Console.WriteLine(error.GetType().Name + ": " + error.Message + "\n" + error.StackTrace?.Split('\n')[0]);
            }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var routine = new Routine { owner = owner, body = body };
            routines.Add(routine);
            Step(routine);
        }

        static void Step(Routine routine)
        {
            routine.frame = frame;
            bool more = false;
            Safe(() => more = routine.body.MoveNext());
            if (!more) routines.Remove(routine);
            else routine.wake = routine.body.Current is WaitForSeconds wait ? time + wait.seconds : 0;
        }

        public static string Print()
        {
            var text = new StringBuilder();
            foreach (var root in objects.Where(g => g.transform.parent == null && g.activeInHierarchy)) Print(root, "", text);
            return text.ToString();
        }

        static void Print(GameObject gameObject, string indent, StringBuilder text)
        {
            text.Append(indent + gameObject.name);
            foreach (var component in gameObject.components)
                text.Append(component switch
                {
                    Text label when label.enabled => " \"" + label.text + "\"",
                    Image image when image.enabled && image.sprite != null => " [" + image.sprite.name + "]",
                    Slider slider => " value " + slider.value,
                    AudioSource a => $" clip {a.clip?.name} {(a.isPlaying ? "playing" : "stopped")} time {a.time:0.00} volume {a.volume} pitch {a.pitch}",
                    Transform t when t.localEulerAngles.z != 0 => $" rotation {t.localEulerAngles.z:0.#}",
                    _ => ""
                });
            text.AppendLine();
            foreach (var child in gameObject.transform.children.Where(c => c.gameObject.activeSelf))
                Print(child.gameObject, indent + "  ", text);
        }
    }
}
