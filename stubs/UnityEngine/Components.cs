// Stand-in for the Unity engine, not Unity: camera, physics, rendering, sound, input and the static services.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    // Orthographic, size 5, on a 1280 x 720 screen.
    public class Camera : Component
    {
        public float orthographicSize = 5f;
        float PixelsPerUnit => 360f / orthographicSize;

        /// <summary>
        /// Takes the first active object that has a Camera, unlike Unity, which returns the first
        /// enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main => Engine.objects.Where(g => g.activeInHierarchy)
            .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - 640f) / PixelsPerUnit, c.y + (p.y - 360f) / PixelsPerUnit, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x) * PixelsPerUnit + 640f, (p.y - c.y) * PixelsPerUnit + 360f, p.z - c.z);
        }

        // An orthographic ray starts on the camera's plane and looks along +z.
        public Ray ScreenPointToRay(Vector3 p) => new Ray { origin = ScreenToWorldPoint(new Vector3(p.x, p.y, 0f)), direction = new Vector3(0f, 0f, 1f) };
    }

    public class Collider : Component
    {
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1f, 1f, 1f);
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        // The nearest active box that a ray along +z passes through within maxDistance.
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
        {
            hit = new RaycastHit();
            float best = maxDistance;
            foreach (GameObject go in Engine.objects.Where(g => g.activeInHierarchy))
                foreach (BoxCollider box in go.components.OfType<BoxCollider>())
                {
                    Vector3 c = box.transform.position;
                    float distance = c.z - box.size.z / 2f - ray.origin.z;
                    if (Math.Abs(ray.origin.x - c.x) <= box.size.x / 2f && Math.Abs(ray.origin.y - c.y) <= box.size.y / 2f
                        && distance >= 0f && distance <= best)
                    {
                        best = distance;
                        hit.collider = box;
                    }
                }
            return hit.collider != null;
        }
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = new Color(1f, 1f, 1f, 1f);
        public int sortingOrder;
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class AudioClip : Object
    {
    }

    // Prints what it would play instead of sounding.
    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;
        public void Play() => Console.WriteLine($"[sound] {clip?.name} volume {volume}");
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(Application.dataPath, "Resources", path + ".xml");
            // Only a .xml file under a Resources folder beside the program is read, and only as a
            // TextAsset (any other T gives null), unlike Unity, which loads assets packed into the
            // build.
            return File.Exists(file) ? new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) } as T : null;
        }
    }

    public enum KeyCode
    {
        Escape
    }

    // Set by the host for each frame.
    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool mouseDown, mouseHeld, mouseUp;
        public static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
        public static bool GetMouseButton(int button) => button == 0 && mouseHeld;
        public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at 0.02 s, so a host wait of 1 s runs 50 frames, whereas in Unity deltaTime is the
        /// measured length of the last frame.
        /// </summary>
        public static float deltaTime => 0.02f;
        public static float fixedDeltaTime => 0.02f;
    }

    // Kept in memory for the run.
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values = new Dictionary<string, object>();
        public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out object v) ? (int)v : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static string GetString(string key, string defaultValue) => values.TryGetValue(key, out object v) ? (string)v : defaultValue;
        public static void SetString(string key, string value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine("[log] " + message);
    }

    public static class Application
    {
        public static string dataPath => AppContext.BaseDirectory.TrimEnd('/', '\\');

        public static void Quit()
        {
            Console.WriteLine("[quit]");
            Engine.quit = true;
        }
    }

    public class HideInInspectorAttribute : Attribute
    {
    }
}
