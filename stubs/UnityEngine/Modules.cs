// Stand-in for the Unity engine, not Unity: the UI, scene, event and timeline modules the scripts use.
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Sprite sprite;
    }

    public class Text : Component
    {
        public string text = "";
    }
}

namespace UnityEngine.SceneManagement
{
    // The scene is replaced at the end of the frame by the host's builder for that name.
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.sceneToLoad = sceneName;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void RemoveAllListeners() => listeners.Clear();

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray())
                call();
        }
    }
}

namespace UnityEngine.Playables
{
    // Holds the time a script sets; there is no animation to apply.
    public class PlayableDirector : Component
    {
        public double time;
        public double duration;

        public void Evaluate()
        {
        }
    }
}
