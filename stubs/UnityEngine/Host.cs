// A stand-in for the Unity engine: the host's part, not Unity API. It runs the frames of the one
// scene that is loaded, as the engine does around the scripts; the example and the tests drive it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> doomed = new List<Object>();
        internal static string sceneToLoad;
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        public static IReadOnlyList<GameObject> Objects => objects;
        public static string LoadedScene { get; private set; }
        public static bool QuitAsked { get; internal set; }

        public static void Press(KeyCode key) => Input.next.Add(key);
        public static void SetAxis(string axisName, float value) => Input.axes[axisName] = value;
        public static IReadOnlyList<string> Triggers(Animator animator) => animator.triggers;

        public static void Step(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Time.frameCount++;
            Input.down.UnionWith(Input.next);
            Input.next.Clear();

            foreach (var b in Live().Where(b => Ready(b) && !b.awoken))
            {
                b.awoken = true;
                Send(b, "Awake");
                if (b.enabled) Send(b, "OnEnable");
            }
            foreach (var b in Live().Where(b => Ready(b) && b.awoken && b.enabled && !b.started))
            {
                b.started = true;
                Send(b, "Start");
            }
            foreach (var b in Live().Where(b => Ready(b) && b.enabled && b.started)) Send(b, "Update");

            Input.down.Clear();
            foreach (var obj in doomed.ToList()) Remove(obj);
            doomed.Clear();
            if (sceneToLoad != null)
            {
                // A scene load here only removes every object and records the name. Unlike Unity,
                // nothing of the new scene is created; the example's loop does that by rebuilding
                // when Objects is empty.
                foreach (var g in objects.ToList()) Remove(g);
                LoadedScene = sceneToLoad;
                sceneToLoad = null;
            }
        }

        public static void Clear()
        {
            foreach (var g in objects.ToList()) Remove(g);
            doomed.Clear();
            sceneToLoad = LoadedScene = null;
            QuitAsked = false;
            Time.time = Time.frameCount = 0;
            Input.next.Clear();
            Input.axes.Clear();
        }

        internal static void Remove(Object obj)
        {
            if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
            }
            else if (obj is GameObject g)
            {
                foreach (var child in g.transform.children.ToList()) Remove(child.gameObject);
                g.transform.parent = null;
                objects.Remove(g);
                g.components.ForEach(c => c.destroyed = true);
            }
            obj.destroyed = true;
        }

        static List<Behaviour> Live() => objects.SelectMany(g => g.components.OfType<Behaviour>()).ToList();

        static bool Ready(Behaviour b) => !b.destroyed && b.gameObject.activeInHierarchy;

        static void Send(Behaviour behaviour, string message)
        {
            var key = (behaviour.GetType(), message);
            if (!messages.TryGetValue(key, out var method))
                messages[key] = method = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            // An exception thrown by a script leaves Step at once, skipping the scripts after it
            // and the end-of-frame work, unlike Unity, which logs it and goes on.
            method?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }
}
