// A plain stand-in for the Unity engine, not the engine: the scene, its frames, time, input, screen,
// files, the console and scene loading, for a host that builds the scenes in code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>The current scene's objects; a destroyed one leaves it at the end of its frame.</summary>
        public static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<(GameObject obj, float at)> destroys = new List<(GameObject, float)>();
        internal static bool loading;
        static GameObject hovered;

        /// <summary>Takes an object out of the scene to serve as a prefab: not found, not updated.</summary>
        public static GameObject Prefab(GameObject obj)
        {
            scene.Remove(obj);
            return obj;
        }

        /// <summary>Empties the scene, builds the new one, then wakes every behaviour before any starts.</summary>
        internal static void Load(Action build)
        {
            scene.Clear();
            destroys.Clear();
            hovered = null;
            loading = true;
            try { build(); }
            finally { loading = false; }
            foreach (GameObject o in scene.ToArray()) o.SendMessage("Awake");
        }

        static MonoBehaviour[] Behaviours() => scene.Where(o => o.activeSelf)
            .SelectMany(o => o.GetComponents<MonoBehaviour>()).Where(b => b.enabled).ToArray();

        /// <summary>One frame of 1/60 s of game time.</summary>
        public static void Frame()
        {
            Time.frameCount++;
            Time.deltaTime = Time.timeScale / 60f;
            Time.time += Time.deltaTime;
            Input.touches = Input.next;
            Input.next = new Touch[0];

            // Touch 0 drives the mouse messages, as Unity does with touches.
            GameObject over = Input.touchCount > 0 ? Physics2D.Raycast(Input.GetTouch(0).position, Vector2.zero).collider?.gameObject : null;
            if (hovered != null && hovered != over) hovered.SendMessage("OnMouseExit");
            over?.SendMessage("OnMouseOver");
            hovered = over;

            foreach (MonoBehaviour b in Behaviours().Where(b => !b.started))
            {
                b.started = true;
                b.Send("Start");
            }
            foreach (MonoBehaviour b in Behaviours()) b.Send("Update");
            foreach (MonoBehaviour b in Behaviours())
                foreach (MonoBehaviour.Timer t in b.timers.ToArray().Where(t => Time.time >= t.next))
                {
                    t.next += t.rate;
                    b.Send(t.method);
                }
            foreach (MonoBehaviour b in Behaviours())
                foreach (MonoBehaviour.Routine r in b.routines.ToArray())
                    if (Time.frameCount > r.frame && Time.time >= r.until && !b.Step(r)) b.routines.Remove(r);
            foreach (var d in destroys.ToArray().Where(d => Time.time >= d.at))
            {
                scene.Remove(d.obj);
                destroys.Remove(d);
            }
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime, time;
        public static int frameCount;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    public static class Input
    {
        /// <summary>The touches of the next frame, set by the host.</summary>
        public static Touch[] next = new Touch[0];
        internal static Touch[] touches = new Touch[0];

        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];
    }

    public static class Screen
    {
        public static int width = 1080, height = 1920;
    }

    public static class Application
    {
        static string path = "save";

        /// <summary>Where the game saves; made if missing. Tests point it at a folder of their own.</summary>
        public static string persistentDataPath
        {
            get => Directory.CreateDirectory(path).FullName;
            set => path = value;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("warning: " + message);
        public static void LogError(object message) => Console.WriteLine("error: " + message);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The scenes the host builds, by name.</summary>
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();

        public static void LoadScene(string sceneName) => Engine.Load(scenes[sceneName]);
    }
}
