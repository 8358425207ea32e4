// Stand-in for the Unity engine (UnityEngine): scenes, UI, events, and the namespaces the scripts
// import. A scene is a name and the objects made while it was active (or loading); the host builds
// a loaded scene through SceneManager.sceneLoaded.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal int handle;

        public string name { get; internal set; }

        public bool IsValid()
        {
            return SceneManager.loaded.Contains(this);
        }
    }

    public enum LoadSceneMode
    {
        Single,
        Additive,
    }

    public static class SceneManager
    {
        internal static List<Scene> loaded = new List<Scene>();
        internal static Scene? loading;
        internal static Scene dontDestroyOnLoad = new Scene { handle = -1, name = "DontDestroyOnLoad" };
        private static Scene active;
        private static int handles;

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        internal static void Reset(string firstScene)
        {
            loaded.Clear();
            loading = null;
            sceneLoaded = null;
            active = Add(firstScene);
        }

        private static Scene Add(string name)
        {
            Scene scene = new Scene { handle = ++handles, name = name };
            loaded.Add(scene);
            return scene;
        }

        public static Scene GetActiveScene()
        {
            return active;
        }

        public static bool SetActiveScene(Scene scene)
        {
            if (scene.IsValid())
            {
                active = scene;
            }
            return scene.IsValid();
        }

        public static Scene GetSceneByName(string name)
        {
            return loaded.Find(scene => scene.name == name);
        }

        /// <summary>
        /// Loads at once beside the scenes already loaded; what the host makes in sceneLoaded
        /// belongs to the new scene.
        /// </summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            // Unlike Unity, whose LoadScene finishes in the next frame, the scene is loaded and
            // can be made active as soon as this call returns.
            Scene scene = Add(sceneName);
            loading = scene;
            sceneLoaded?.Invoke(scene, mode);
            loading = null;
        }

        /// <summary>
        /// Destroys the scene's objects at once.
        /// </summary>
        public static void UnloadSceneAsync(string sceneName)
        {
            // Unity's UnloadSceneAsync returns an AsyncOperation, but this one returns nothing.
            Scene scene = GetSceneByName(sceneName);
            loaded.Remove(scene);
            foreach (GameObject obj in Engine.objects.ToArray())
            {
                if (obj.transform.parent == null && obj.scene.Equals(scene))
                {
                    Engine.DestroyNow(obj);
                }
            }
        }
    }
}

namespace UnityEngine.Rendering
{
    public static class SplashScreen
    {
        /// <summary>
        /// This is always true here, while in Unity it stays false until the splash screen has
        /// played.
        /// </summary>
        public static bool isFinished { get { return true; } }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Image : Behaviour
    {
        public Color color = Color.white;
        public Sprite sprite;
    }

    public class Toggle : Behaviour
    {
        public bool isOn;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private UnityAction calls;

        public void AddListener(UnityAction call)
        {
            calls += call;
        }

        public void Invoke()
        {
            calls?.Invoke();
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour
    {
    }
}

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
    }
}
