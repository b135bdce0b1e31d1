// Stands in for Unity's engine: the values, stores, sound, animation and services that the scripts
// call. What a user would see or hear and no object's state holds is printed, one line each.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public override string ToString()
        {
            return "(" + x + ", " + y + ", " + z + ")";
        }
    }

    /// <summary>
    /// Ints kept by key for the length of the run.
    /// </summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            return values.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }

        public static void DeleteAll()
        {
            values.Clear();
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class AudioSource : Behaviour
    {
        public void Play()
        {
            Console.WriteLine(gameObject.name + ": music plays");
        }

        public void Stop()
        {
            Console.WriteLine(gameObject.name + ": music stopped");
        }
    }

    public class Animator : Behaviour
    {
        public void Play(string stateName)
        {
            Console.WriteLine(gameObject.name + ": animation " + stateName);
        }
    }

    public class Canvas : Behaviour
    {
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
        /// <summary>
        /// Raised by Quit, so that the player ends.
        /// </summary>
        public static event Action quitting;

        public static void Quit()
        {
            Console.WriteLine("Application quits");
            quitting?.Invoke();
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("Page opened: " + url);
        }
    }

    public static class Resources
    {
        /// <summary>
        /// The asset of that name in the Resources folder beside the program, or null.
        /// </summary>
        public static T Load<T>(string path) where T : Object, new()
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
            if (!Directory.Exists(folder) || Directory.GetFiles(folder, path + ".*").Length == 0)
            {
                return null;
            }
            return new T { name = path };
        }
    }

    public class Sprite : Object
    {
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class Collision
    {
    }

    public class HideInInspector : Attribute
    {
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text { get; set; }
    }

    public class Button : Behaviour
    {
        public bool interactable { get; set; } = true;
    }

    public class Image : Behaviour
    {
        public Sprite sprite { get; set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        static string pending;

        /// <summary>
        /// Not Unity's: builds a scene's objects when it is loaded, as its scene file would.
        /// </summary>
        public static Action<string> sceneBuilder;

        /// <summary>
        /// Takes effect at the end of the frame.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            pending = sceneName;
        }

        /// <summary>
        /// Not Unity's: runs one frame of that many seconds; a scene load asked for takes effect at
        /// its end, destroying every object not kept, then building the scene and waking its scripts.
        /// </summary>
        public static void RunFrame(float seconds)
        {
            Engine.Run(seconds);
            if (pending == null)
            {
                return;
            }
            string scene = pending;
            pending = null;
            foreach (GameObject root in GameObject.roots.ToArray())
            {
                if (!root.kept)
                {
                    root.Remove();
                }
            }
            Console.WriteLine("Scene loaded: " + scene);
            sceneBuilder(scene);
            Engine.Awake();
        }
    }
}

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    /// <summary>
    /// The ads service: always ready; showing an ad prints a line.
    /// </summary>
    public static class Advertisement
    {
        public static bool IsReady()
        {
            return true;
        }

        public static bool IsReady(string placementId)
        {
            return true;
        }

        public static void Show()
        {
            Console.WriteLine("Ad shown");
        }

        public static void Show(string placementId, ShowOptions options)
        {
            Console.WriteLine("Ad shown: " + placementId);
            options.resultCallback(ShowResult.Finished);
        }
    }
}
