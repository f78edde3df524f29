// A stand-in for the Unity engine: rendering, sound, input, time, scenes and UI as plain state,
// with nothing drawn or heard.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class Mesh : Object { }
    public class Sprite : Object { }
    public class AudioClip : Object { }

    public class Material : Object
    {
        public Color color;
    }

    public class Renderer : Component
    {
        Material own;
        public Material[] sharedMaterials = new Material[0];
        /// <summary>
        /// Gives a new blank Material on first use, unrelated to sharedMaterials, unlike Unity,
        /// which makes a copy of the first shared material.
        /// </summary>
        public Material material => own ??= new Material();
    }

    public class MeshRenderer : Renderer { }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
    }

    public class Camera : Behaviour { }

    public class WindZone : Component
    {
        public float windMain;
    }

    public class TextMesh : Component
    {
        public string text;
    }

    public class Animator : Behaviour
    {
        internal readonly List<string> triggers = new List<string>();

        public void SetTrigger(string name) => triggers.Add(name);
    }

    public class AudioSource : Behaviour
    {
        bool playing;
        public AudioClip clip;
        public bool isPlaying => playing && clip != null;

        public void Play() => playing = true;
        public void Stop() => playing = false;
        /// <summary>
        /// Plays nothing and leaves isPlaying as it was, unlike Unity, which plays the clip.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale) { }
    }

    public static class Resources
    {
        public static T Load<T>(string path) where T : Object, new()
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
            return Directory.Exists(folder) && Directory.GetFiles(folder, path + ".*").Length > 0 ? new T { name = path } : null;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public enum KeyCode
    {
        P, F2, Alpha1, Alpha2, Alpha3, Alpha4, JoystickButton0, JoystickButton1, JoystickButton2, JoystickButton3
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), next = new HashSet<KeyCode>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        /// <summary>
        /// An axis that was never set reads 0 here, unlike Unity, which throws for an axis not
        /// defined in its input settings.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogWarning(object message) => Console.Error.WriteLine("Warning: " + message);
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public static class Application
    {
        public static void Quit() => Host.QuitAsked = true;
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ExecuteInEditMode : Attribute { }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Host.sceneToLoad = sceneName;
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Text : Behaviour
    {
        public string text;
    }
}

namespace UnityEngine.Animations
{
    // Three scripts import this namespace and use nothing from it; a namespace needs a type to exist.
    internal class AnimationsNamespace { }
}

namespace TMPro
{
    public class TMP_Text : UnityEngine.Behaviour
    {
        public string text;
    }
}
