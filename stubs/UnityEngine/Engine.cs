// Stand-in for the Unity engine, not Unity: the frame loop and scene loading that the host example drives.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        public static List<GameObject> objects = new List<GameObject>();
        public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static string sceneName;
        public static bool quit;
        internal static List<Object> toDestroy = new List<Object>();
        internal static string sceneToLoad;
        internal static bool loading;

        // Runs a scene builder; Awake waits until every object of it is made and wired, as in a loaded scene.
        public static void Build(Action builder)
        {
            loading = true;
            builder();
            loading = false;
            foreach (GameObject go in objects.ToList())
                go.Wake();
        }

        public static void Frame()
        {
            // Start runs before a behaviour's first update, also for objects made by another's Start.
            List<MonoBehaviour> due;
            while ((due = Live().Where(m => !m.started).ToList()).Count > 0)
                foreach (MonoBehaviour m in due)
                {
                    m.started = true;
                    m.Call("Start");
                }
            List<MonoBehaviour> live = Live();
            foreach (string step in new[] { "FixedUpdate", "Update", "LateUpdate" })
                foreach (MonoBehaviour m in live.Where(m => m.go.activeInHierarchy && !m.destroyed))
                    m.Call(step);
            foreach (Object obj in toDestroy.ToList())
                Remove(obj);
            toDestroy.Clear();
            if (sceneToLoad != null)
            {
                sceneName = sceneToLoad;
                sceneToLoad = null;
                foreach (GameObject go in objects.Where(g => g.transform.parent == null && !g.keep).ToList())
                    Remove(go);
                Console.WriteLine("[scene] " + sceneName);
                Build(scenes[sceneName]);
            }
        }

        static List<MonoBehaviour> Live() => objects.Where(g => g.activeInHierarchy)
            .SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(m => m.awoken).ToList();

        // Ends the run: every object is gone, so a new host starts from nothing.
        public static void Reset()
        {
            foreach (GameObject go in objects.ToList())
                Remove(go);
            toDestroy.Clear();
            sceneToLoad = null;
            quit = false;
        }

        static void Remove(Object obj)
        {
            obj.destroyed = true;
            if (obj is Component c)
                c.go.components.Remove(c);
            if (obj is GameObject go)
            {
                go.transform.parent = null;
                foreach (Transform child in go.transform.children.ToList())
                    Remove(child.gameObject);
                foreach (Component part in go.components)
                    part.destroyed = true;
                objects.Remove(go);
            }
        }
    }
}
