// Stand-in for the Unity engine: the frame loop, time, input, the console and scene loading.
// The start drives it: it registers the builder of scene 0, sets the player's input and runs frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        internal static int Frame;
        internal static double Now;

        /// <summary>
        /// One frame: Awake and Start for scripts new to it, Update, then the coroutines that are due;
        /// a scene that was asked for is loaded at its end and woken before the next frame.
        /// </summary>
        public static void RunFrame(float deltaTime)
        {
            Frame++;
            Now += deltaTime;
            Time.deltaTime = deltaTime;
            Time.time = (float)Now;
            Wake();
            foreach (var script in Object.FindObjectsOfType<MonoBehaviour>().Where(s => s.enabled))
            {
                Call(script, "Update");
            }
            foreach (var script in Object.FindObjectsOfType<MonoBehaviour>())
            {
                script.ResumeDue();
            }
            Input.MouseDown = Input.MouseUp = false;
            Input.KeysDown.Clear();
            if (SceneManagement.SceneManager.LoadPending())
            {
                Wake();
            }
        }

        /// <summary>
        /// Awake once for each script on an active object, after every object of its scene exists,
        /// then Start before its first Update.
        /// </summary>
        private static void Wake()
        {
            foreach (var script in Object.FindObjectsOfType<MonoBehaviour>().Where(s => !s.Awoken))
            {
                script.Awoken = true;
                Call(script, "Awake");
            }
            foreach (var script in Object.FindObjectsOfType<MonoBehaviour>().Where(s => s.enabled && !s.Started))
            {
                script.Started = true;
                Call(script, "Start");
            }
        }

        /// <summary>
        /// Runs a script's code as the engine does: an exception is printed and play goes on.
        /// </summary>
        public static void Run(Action script)
        {
            try
            {
                script();
            }
            catch (Exception e)
            {
                Console.WriteLine(e.GetType().Name + ": " + e.Message);
            }
        }

        /// <summary>
        /// Calls the script's method of that name with no parameters, private ones and ones declared
        /// on a base class too.
        /// </summary>
        internal static void Call(MonoBehaviour script, string name)
        {
            for (var type = script.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
            {
                var method = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (method != null)
                {
                    Run(() => method.Invoke(script, BindingFlags.DoNotWrapExceptions, null, null, null));
                    return;
                }
            }
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public enum KeyCode
    {
        Escape,
        F1,
        R
    }

    public static class Input
    {
        /// <summary>
        /// Set by the start: the mouse in screen pixels, the arrow keys held (-1, 0 or 1), and the
        /// keys and left button pressed or released this frame.
        /// </summary>
        public static Vector3 mousePosition;
        public static float Horizontal;
        public static readonly HashSet<KeyCode> KeysDown = new HashSet<KeyCode>();
        public static bool MouseDown, MouseUp;

        public static float GetAxis(string axisName)
        {
            return axisName == "Horizontal" ? Horizontal : 0f;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return KeysDown.Contains(key);
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && MouseDown;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && MouseUp;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Application
    {
        public static bool HasQuit { get; private set; }

        public static void Quit()
        {
            HasQuit = true;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        private static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();
        private static int pending = -1;

        /// <summary>
        /// The start registers what builds each scene, as the engine's scene files do.
        /// </summary>
        public static void Register(int sceneBuildIndex, Action build)
        {
            builders[sceneBuildIndex] = build;
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            pending = sceneBuildIndex;
        }

        /// <summary>
        /// At the end of a frame: every object is destroyed, OnDestroy running first, and the scene
        /// asked for is built.
        /// </summary>
        internal static bool LoadPending()
        {
            if (pending < 0)
            {
                return false;
            }
            var build = builders[pending];
            pending = -1;
            var old = GameObject.All.ToArray();
            foreach (var script in old.SelectMany(g => g.Components).OfType<MonoBehaviour>().Where(s => s.Awoken))
            {
                EngineLoop.Call(script, "OnDestroy");
            }
            foreach (var g in old)
            {
                g.transform.Destroyed = true;
                foreach (var component in g.Components)
                {
                    component.Destroyed = true;
                    (component as MonoBehaviour)?.StopAllCoroutines();
                }
            }
            GameObject.All.Clear();
            build();
            return true;
        }
    }
}
