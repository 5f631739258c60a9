// Stand-in for the Unity engine, not the engine: only the members that src/Ads.cs and the start call.
// A scene is a name; loading one destroys every object not kept by DontDestroyOnLoad, calling OnDestroy.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal static readonly List<Object> alive = new List<Object>();

        public Object() { alive.Add(this); }

        public static Object FindObjectOfType(Type type) { return alive.Find(type.IsInstanceOfType); }

        public static void DontDestroyOnLoad(GameObject target) { target.kept = true; }

        public static void Destroy(Object obj)
        {
            // Removal and OnDestroy happen at once in this stub, whereas Unity defers the actual
            // destruction until after the current Update loop.
            alive.Remove(obj);
            (obj as GameObject)?.components.ForEach(Destroy);
            obj.GetType().GetMethod("OnDestroy", BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(obj, null);
        }

        public static implicit operator bool(Object obj) { return obj != null && alive.Contains(obj); }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        public string name;

        public GameObject(string name) { this.name = name; }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
    }

    public class MonoBehaviour : Component { }

    public class WaitForSeconds
    {
        public readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Time
    {
        /// <summary>
        /// This is a settable field here; in Unity timeSinceLevelLoad is a read-only property.
        /// </summary>
        public static float timeSinceLevelLoad;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }

        public static void LogWarning(object message) { Console.WriteLine(message); }
    }

    public static class Application
    {
        public static string loadedLevelName { get; private set; }

        public static void LoadLevel(string name)
        {
            loadedLevelName = name;
            Time.timeSinceLevelLoad = 0;
            foreach (var obj in Object.alive.ToArray())
                if (obj is GameObject scene && !scene.kept)
                    Object.Destroy(scene);
            Debug.Log("Loaded scene " + name);
        }
    }
}
