// Stand-in for the Unity engine's player loop, which the example drives in Unity's place: the live
// objects of the scene, Awake and Start, frames of FixedUpdate (with trigger messages), Update,
// coroutines and LateUpdate, Destroy at the end of the frame, scene switches and Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static bool loading;
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<Object> doomed = new List<Object>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<(Type, string), MethodInfo> handlers = new Dictionary<(Type, string), MethodInfo>();
        static string nextScene;
        internal static AsyncOperation loadingScene;

        /// <summary>Error lines printed so far: exceptions thrown by the project's scripts.</summary>
        public static int Errors { get; private set; }
        public static bool Quitting { get; internal set; }
        /// <summary>The scene objects alive now, active or not; prefab assets are not among them.</summary>
        public static IEnumerable<GameObject> Live => objects.Where(g => !g.asset && !g.destroyed);

        /// <summary>Starts a new run: no objects, time 0, the PlayerPrefs of that file.</summary>
        public static void Reset(string prefsFile)
        {
            objects.Clear(); doomed.Clear(); routines.Clear(); Physics.touching.Clear();
            nextScene = null; loadingScene = null; Errors = 0; Quitting = false;
            Time.time = 0; Time.timeScale = 1;
            QualitySettings.SetQualityLevel(5);
            PlayerPrefs.Open(prefsFile);
        }
        public static void RegisterScene(string name, Action build) => scenes[name] = build;
        internal static void LoadScene(string name) => nextScene = name;

        /// <summary>Keeps the object out of the scene, as a prefab asset that Instantiate copies.</summary>
        public static GameObject Prefab(GameObject go)
        {
            foreach (var t in Tree(go.transform)) t.gameObject.asset = true;
            return go;
        }

        static IEnumerable<Transform> Tree(Transform t) => new[] { t }.Concat(t.children.ToList().SelectMany(Tree));

        /// <summary>One frame of 0.02 s.</summary>
        public static void Frame()
        {
            Time.time += Time.deltaTime;
            if (loadingScene != null)
            {
                if (loadingScene.progress < 0.9f) loadingScene.progress = Math.Min(0.9f, loadingScene.progress + 0.3f);
                else { var op = loadingScene; loadingScene = null; Switch(op.scene); op.isDone = true; }
            }
            Starts();
            Send("FixedUpdate");
            Physics.Triggers();
            Starts(); // what came to life in the physics step starts before its first Update
            Send("Update");
            foreach (var r in routines.ToList()) if (r.wake <= Time.time) Step(r);
            Send("LateUpdate");
            Flush();
        }

        /// <summary>Carries out what waits for the end of the frame: destroys, then a scene switch.
        /// Returns true when a scene was switched.</summary>
        public static bool Flush()
        {
            foreach (var o in doomed.ToList())
            {
                if (o is GameObject g) Remove(g);
                else if (o is Component c) { c.destroyed = true; c.gameObject.components.Remove(c); }
            }
            doomed.Clear();
            if (nextScene == null) return false;
            var name = nextScene; nextScene = null;
            Switch(name);
            return true;
        }

        static void Switch(string name)
        {
            foreach (var g in objects.Where(g => g.transform.parent is null && !g.keep && !g.asset).ToList()) Remove(g);
            loading = true;
            try { scenes[name](); } finally { loading = false; }
            foreach (var g in objects.ToList()) if (g.activeInHierarchy && !g.asset) Awaken(g);
            Flush();
        }

        static void Remove(GameObject g)
        {
            g.transform.parent?.children.Remove(g.transform);
            foreach (var t in Tree(g.transform)) { t.gameObject.destroyed = true; objects.Remove(t.gameObject); }
        }

        internal static void Destroy(Object o)
        {
            if (o) doomed.Add(o);
        }

        /// <summary>Awake, once, for the scripts of an object that has come to life, and its children.</summary>
        internal static void Awaken(GameObject g)
        {
            if (loading || g.asset || !g.activeInHierarchy) return;
            foreach (var t in Tree(g.transform))
                if (t.gameObject.activeInHierarchy)
                    foreach (var b in t.gameObject.components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToList())
                    {
                        b.awoken = true;
                        Call(b, "Awake");
                    }
        }

        static IEnumerable<MonoBehaviour> Running() =>
            objects.Where(g => !g.asset && g.activeInHierarchy).ToList()
                .SelectMany(g => g.components.OfType<MonoBehaviour>().ToList()).Where(b => b.enabled);

        static void Starts()
        {
            foreach (var b in Running().Where(b => b.awoken && !b.started).ToList())
            {
                b.started = true;
                Call(b, "Start");
            }
        }

        /// <summary>Sends a message to every enabled script on an active object, as Unity does.</summary>
        internal static void Send(string message)
        {
            foreach (var b in Running().ToList()) if (b.Alive && b.enabled && b.gameObject.activeInHierarchy) Call(b, message);
        }

        internal static void Call(MonoBehaviour b, string message, params object[] args)
        {
            var key = (b.GetType(), message);
            if (!handlers.TryGetValue(key, out var m))
                handlers[key] = m = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m != null) Invoke(() => m.Invoke(b, args.Length == 0 ? null : args), b.GetType().Name + "." + message);
        }

        /// <summary>Runs a script's code; an exception prints as an error line and the frame goes on.</summary>
        public static void Invoke(Action action, string where)
        {
            try { action(); }
            catch (Exception e)
            {
                while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                Errors++;
                Console.WriteLine($"Error in {where}: {e.GetType().Name}: {e.Message}");
            }
        }

        internal class Routine
        {
            internal MonoBehaviour owner;
            internal IEnumerator body;
            internal float wake;
        }

        internal static void Step(Routine r)
        {
            routines.Remove(r);
            if (!r.owner || !r.owner.gameObject.activeInHierarchy) return;
            bool more = false;
            Invoke(() => more = r.body.MoveNext(), r.owner.GetType().Name + " coroutine");
            if (!more) return;
            r.wake = Time.time + (r.body.Current is WaitForSeconds w ? w.seconds : 0.001f);
            routines.Add(r);
        }

        /// <summary>Instantiate: a copy of the whole hierarchy with each component and its public
        /// values; references into the original hierarchy point into the copy.</summary>
        internal static GameObject Copy(GameObject original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            var copy = CopyTree(original.transform, null, map);
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
            {
                foreach (var f in pair.Key.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                    f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
                foreach (var p in pair.Key.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public)
                    .Where(p => p.GetSetMethod() != null && p.DeclaringType != typeof(Component) && p.DeclaringType != typeof(Object)))
                    p.SetValue(pair.Value, Remap(p.GetValue(pair.Key), map));
            }
            Awaken(copy);
            return copy;
        }

        static GameObject CopyTree(Transform t, Transform parent, Dictionary<Object, Object> map)
        {
            var g = t.gameObject;
            var c = new GameObject(g.name, t is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]) { tag = g.tag, layer = g.layer, self = g.self };
            map[g] = c; map[t] = c.transform;
            if (parent != null) { c.transform.SetParent(parent); }
            c.transform.localPosition = t.localPosition; c.transform.localRotation = t.localRotation;
            foreach (var comp in g.components.Where(x => !(x is Transform) && !x.destroyed).ToList())
            {
                var n = (Component)Activator.CreateInstance(comp.GetType());
                n.gameObject = c;
                c.components.Add(n);
                map[comp] = n;
            }
            foreach (var child in t.children.ToList()) CopyTree(child, c.transform, map);
            return c;
        }

        static object Remap(object v, Dictionary<Object, Object> map)
        {
            if (v is Material m) return m.Clone();
            if (v is Object o) return map.TryGetValue(o, out var n) ? n : o;
            if (v is Array a)
            {
                var b = (Array)a.Clone();
                for (int i = 0; i < b.Length; i++) b.SetValue(Remap(a.GetValue(i), map), i);
                return b;
            }
            return v;
        }

        /// <summary>As Unity's scene loading does: a public string or array that nothing set starts
        /// as "" or as an empty array, never null.</summary>
        internal static void Serialized(Component c)
        {
            foreach (var f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                if (f.GetValue(c) != null) continue;
                if (f.FieldType == typeof(string)) f.SetValue(c, "");
                else if (f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
            }
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float timeScale { get; set; } = 1;
        public static float deltaTime => 0.02f * timeScale;
    }

    public static class QualitySettings
    {
        static int level;
        public static void SetQualityLevel(int index) => level = Math.Clamp(index, 0, 5);
        public static int GetQualityLevel() => level;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        /// <summary>Sends OnApplicationQuit to every script on an active object and ends the run.</summary>
        public static void Quit()
        {
            if (Engine.Quitting) return;
            Engine.Send("OnApplicationQuit");
            Engine.Quitting = true;
        }
        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
    }

    public class AsyncOperation
    {
        internal string scene;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The switch happens at the end of the frame.</summary>
        public static void LoadScene(string sceneName) => Engine.LoadScene(sceneName);
        /// <summary>The progress rises over a few frames up to 0.9, then the scene switches and isDone.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName) => Engine.loadingScene = new AsyncOperation { scene = sceneName };
    }
}
