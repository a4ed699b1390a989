// Stand-in for the Unity engine, not Unity itself: the player's frame loop, scene loading, Invoke
// and coroutines. Player is not a Unity API; it is what the host program (Game/) drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Advertisements;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Player
    {
        internal class Call { public MonoBehaviour owner; public string method; public double due; }
        internal class Routine { public MonoBehaviour owner; public IEnumerator it; public double wake; public long frame; }

        // Where the stand-in reports what happens: scenes loaded, logs, URLs, sounds, social reports.
        public static Action<string> Report = Console.WriteLine;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> destroyQueue = new List<GameObject>();
        internal static readonly List<Call> invokes = new List<Call>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static double time;
        internal static string pendingScene;
        static long frame;
        static bool building;
        static readonly Dictionary<int, string> sceneNames = new Dictionary<int, string>();
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();

        public static void AddScene(int buildIndex, string name, Action build)
        {
            sceneNames[buildIndex] = name;
            builders[name] = build;
        }

        internal static string SceneName(int buildIndex) { return sceneNames[buildIndex]; }

        // A prefab or other asset: an object kept out of the scene, for Instantiate to copy.
        public static GameObject Prefab(string name) { return new GameObject(name, false); }

        public static IEnumerable<GameObject> Roots() { return Live().Where(g => g.transform.parent == null); }

        // A new launch of the program: nothing of the last one is left but the saved PlayerPrefs.
        // The first scene is loaded and started.
        public static void Launch(int scene)
        {
            foreach (GameObject g in objects.ToList()) Kill(g);
            invokes.Clear();
            routines.Clear();
            destroyQueue.Clear();
            time = 0;
            Time.timeScale = 1f;
            PlayerPrefs.Load();
            Social.localUser = new LocalUser();
            Advertisement.outcome = ShowResult.Finished;
            pendingScene = SceneName(scene);
            Frame();
            Frame();
        }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds * 60); i > 0; i--) Frame();
        }

        // One frame: Start, Update, due Invokes, due coroutines, then destroys and a scene load.
        public static void Frame()
        {
            frame++;
            time += Time.timeScale / 60.0;
            foreach (MonoBehaviour b in Behaviours().Where(b => Runs(b) && !b.started))
            {
                b.started = true;
                if (Send(b, "Start") is IEnumerator routine) b.StartCoroutine(routine);
            }
            foreach (MonoBehaviour b in Behaviours().Where(b => b.started)) if (Runs(b)) Send(b, "Update");
            foreach (Call c in invokes.Where(c => c.due <= time).OrderBy(c => c.due).ToList())
                if (invokes.Remove(c)) Send(c.owner, c.method);
            foreach (Routine r in routines.Where(r => r.frame < frame && r.wake <= time).ToList())
                if (routines.Remove(r)) Step(r);
            Input.Clear();
            DestroyQueued();
            if (pendingScene == null) return;
            string scene = pendingScene;
            pendingScene = null;
            foreach (GameObject g in objects.Where(g => g.transform.parent == null && !g.kept).ToList()) Kill(g);
            Report("[scene] " + scene);
            building = true;
            builders[scene]();
            building = false;
            foreach (MonoBehaviour b in Behaviours().Where(b => !b.awoken)) Wake(b);
            DestroyQueued();
        }

        internal static IEnumerable<GameObject> Live() { return objects.Where(g => g.activeInHierarchy); }

        static List<MonoBehaviour> Behaviours() { return objects.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList(); }

        static bool Runs(MonoBehaviour b) { return !b.destroyed && b.awoken && b.enabled && b.gameObject.activeInHierarchy; }

        // Awake (once) and OnEnable of a behaviour in the scene that has become active.
        internal static void Wake(MonoBehaviour b)
        {
            if (building || !b.gameObject.inScene || !b.gameObject.activeInHierarchy || !b.enabled) return;
            if (!b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            Send(b, "OnEnable");
        }

        internal static void Wake(GameObject g)
        {
            foreach (MonoBehaviour b in g.GetComponents<MonoBehaviour>()) Wake(b);
            foreach (Transform child in g.transform) Wake(child.gameObject);
        }

        internal static void Step(Routine r)
        {
            if (!r.it.MoveNext()) return;
            r.wake = time + ((r.it.Current as WaitForSeconds)?.seconds ?? 0);
            r.frame = frame;
            routines.Add(r);
        }

        static void DestroyQueued()
        {
            foreach (GameObject g in destroyQueue.ToList()) Kill(g);
            destroyQueue.Clear();
            invokes.RemoveAll(c => c.owner.destroyed);
            routines.RemoveAll(r => r.owner.destroyed);
        }

        static void Kill(GameObject g)
        {
            foreach (Transform child in g.transform) Kill(child.gameObject);
            g.transform.SetParent(null);
            g.destroyed = true;
            foreach (Component c in g.components) c.destroyed = true;
            objects.Remove(g);
        }

        internal static MethodInfo Method(MonoBehaviour b, string name)
        {
            return b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        }

        // Calls a script's message by reflection, as the engine does; an exception is reported
        // and the frame goes on, as in Unity.
        internal static object Send(MonoBehaviour b, string name, object arg = null)
        {
            MethodInfo m = Method(b, name);
            try
            {
                return m?.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Report("[exception] " + b.GetType().Name + "." + name + ": " + e.InnerException);
                return null;
            }
        }
    }
}
