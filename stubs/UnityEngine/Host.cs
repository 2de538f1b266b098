// Stand-in for the engine's player, not part of its API: it runs frames (lifecycle, invokes,
// coroutines, destroys, scene loads), holds the build list of scenes and the assets added under
// Resources paths, and sets input and screen size for the start program and the tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        internal class Routine
        {
            public MonoBehaviour owner;
            public string name;
            public IEnumerator body;
            public double resumeAt;
            public float repeat;
            public int notBefore;
            public bool endOfFrame;
        }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Routine> routines = new List<Routine>(), invokes = new List<Routine>();
        static List<(Object obj, double at)> doomed = new List<(Object, double)>();
        internal static List<(string name, Action build)> scenes = new List<(string, Action)>();
        internal static Dictionary<string, Object> assets = new Dictionary<string, Object>();
        internal static Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static double now;
        internal static int frame, scene = -1, pendingScene = -1;
        internal static bool click, clicked;
        internal static Vector3 mouse;
        static GameObject prefabRoot;

        /// <summary>Parent of the prefabs made in code: inactive, outside every scene.</summary>
        public static Transform Prefabs
        {
            get
            {
                if (prefabRoot == null)
                {
                    prefabRoot = new GameObject("Prefabs");
                    prefabRoot.SetActive(false);
                }
                return prefabRoot.transform;
            }
        }

        public static void AddScene(string name, Action build) => scenes.Add((name, build));

        public static void StartFirstScene()
        {
            scene = 0;
            scenes[0].build();
        }

        public static void AddAsset(string path, Object asset) => assets[path] = asset;
        public static void SetMouse(Vector3 position) => mouse = position;
        public static void PressLeftButton() => click = true;
        public static void SetAxis(string name, float value) => axes[name] = value;

        public static void SetScreen(int width, int height)
        {
            Screen.width = width;
            Screen.height = height;
        }

        public static void Reset()
        {
            objects.Clear();
            routines.Clear();
            invokes.Clear();
            doomed.Clear();
            scenes.Clear();
            assets.Clear();
            axes.Clear();
            now = frame = 0;
            scene = pendingScene = -1;
            click = clicked = false;
            mouse = Vector3.zero;
            prefabRoot = null;
            Time.timeScale = 1;
            SetScreen(1080, 1920);
        }

        public static void Run(float seconds)
        {
            double end = now + seconds - 1e-6;
            while (now < end)
                Frame();
        }

        public static void Frame()
        {
            frame++;
            now += Time.deltaTime;
            clicked = click;
            click = false;
            MonoBehaviour[] running = Running();
            foreach (MonoBehaviour mb in running.Where(Runs))
                if (!mb.started)
                {
                    mb.started = true;
                    if (Call(mb, "Start", null) is IEnumerator start)
                        Start(mb, "Start", start);
                }
            foreach (MonoBehaviour mb in running.Where(Runs))
                Call(mb, "Update", null);
            foreach (Routine r in invokes.Where(r => r.resumeAt <= now).OrderBy(r => r.resumeAt).ToArray())
            {
                invokes.Remove(r);
                if (!Runs(r.owner))
                    continue;
                if (r.repeat > 0)
                    invokes.Add(new Routine { owner = r.owner, name = r.name, resumeAt = r.resumeAt + r.repeat, repeat = r.repeat });
                Call(r.owner, r.name, null);
            }
            Resume(false);
            foreach (MonoBehaviour mb in Running().Where(Runs))
                Call(mb, "LateUpdate", null);
            Resume(true);
            foreach (var d in doomed.Where(d => d.at <= now).ToArray())
            {
                doomed.Remove(d);
                Kill(d.obj);
            }
            clicked = false;
            if (pendingScene >= 0)
            {
                foreach (GameObject go in objects.Where(o => o.transform.root.gameObject != prefabRoot).ToArray())
                    Kill(go);
                scene = pendingScene;
                pendingScene = -1;
                // The old scene's objects, except the prefab templates, are killed and the next
                // scene is built within this same frame, whereas Unity finishes a LoadScene on the
                // next frame.
                scenes[scene].build();
            }
        }

        static MonoBehaviour[] Running() => Live<MonoBehaviour>().ToArray();

        /// <summary>The components of type T on the objects that are active in their hierarchy.</summary>
        internal static IEnumerable<T> Live<T>() => objects.Where(o => o.live).SelectMany(o => o.comps.OfType<T>());
        static bool Runs(MonoBehaviour mb) => mb && mb.enabled && mb.gameObject.live;

        internal static void Start(MonoBehaviour owner, string name, IEnumerator body)
        {
            Routine r = new Routine { owner = owner, name = name, body = body };
            routines.Add(r);
            Step(r);
        }

        static void Resume(bool endOfFrame)
        {
            foreach (Routine r in routines.Where(r => r.endOfFrame == endOfFrame && r.notBefore <= frame && r.resumeAt <= now).ToArray())
                if (routines.Contains(r))
                    Step(r);
        }

        static void Step(Routine r)
        {
            bool more;
            try
            {
                more = r.body.MoveNext();
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
                more = false;
            }
            if (!more)
            {
                routines.Remove(r);
                return;
            }
            // A yielded IEnumerator or Coroutine is not waited on here, unlike Unity: any value
            // other than WaitForEndOfFrame or WaitForSeconds just resumes the routine on the next
            // frame.
            r.endOfFrame = r.body.Current is WaitForEndOfFrame;
            r.notBefore = r.endOfFrame ? frame : frame + 1;
            r.resumeAt = r.body.Current is WaitForSeconds w ? now + w.seconds : 0;
        }

        static Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();

        internal static object Call(object target, string method, object arg)
        {
            var key = (target.GetType(), method, arg == null);
            if (!methods.TryGetValue(key, out MethodInfo m))
                methods[key] = m = key.Item1.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == (arg == null ? 0 : 1));
            try
            {
                return m?.Invoke(target, arg == null ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
                return null;
            }
        }

        internal static void Destroy(Object obj, float t) => doomed.Add((obj, now + t));

        /// <summary>
        /// Killing calls OnDisable but never OnDestroy, unlike Unity, and a Transform passed here
        /// is only marked destroyed, so it then compares equal to null, where Unity refuses to
        /// destroy a Transform.
        /// </summary>
        static void Kill(Object obj)
        {
            if (obj is Component c && !(obj is Transform))
            {
                if (c is MonoBehaviour mb && c.gameObject.live)
                    mb.Deactivate();
                c.gameObject.comps.Remove(c);
            }
            else if (obj is GameObject go && !go.destroyed)
            {
                go.SetActive(false);
                go.transform.SetParent(null, false);
                foreach (GameObject part in Tree(go))
                {
                    objects.Remove(part);
                    part.comps.ForEach(x => x.destroyed = true);
                    part.destroyed = true;
                }
            }
            obj.destroyed = true;
        }

        static IEnumerable<GameObject> Tree(GameObject go) =>
            new[] { go }.Concat(go.transform.children.SelectMany(t => Tree(t.gameObject)));

        internal static void Load(int index)
        {
            pendingScene = index;
        }

        internal static Scene Current => new Scene(scenes[scene].name, scene);
    }
}
