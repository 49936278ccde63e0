// Stand-in for the Unity engine: a scene of game objects and their components, frames, PlayerPrefs in memory.
// It does no rendering, physics or asset loading.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public static void Destroy(Object obj)
        {
            obj.destroyed = true;
            if (obj is GameObject gameObject)
            {
                Engine.Scene.Remove(gameObject);
                gameObject.components.ForEach(component => component.destroyed = true);
            }
        }

        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        private static bool IsNull(Object obj) => ReferenceEquals(obj, null) || obj.destroyed;
        public override bool Equals(object other) => base.Equals(other);
        public override int GetHashCode() => base.GetHashCode();
    }

    public sealed class GameObject : Object
    {
        public string name;
        public bool activeSelf { get; private set; } = true;
        internal bool kept;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            Engine.Scene.Add(this);
        }

        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            Engine.Call(component, "Awake");
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        // No child hierarchy here: a button's label sits on the button's own object.
        public T GetComponentInChildren<T>() => GetComponent<T>();

        public static GameObject Find(string name) => Engine.Scene.Find(gameObject => gameObject.name == name);

        // Calls the method of that name on each component, with the argument when it takes one.
        public void SendMessage(string methodName, object value = null)
        {
            foreach (var component in components.ToArray())
            {
                var method = component.GetType().GetMethod(methodName, Engine.Methods);
                method?.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        internal bool started;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour { }

    // The stand-in's own calls: what the engine's player loop and scene loading do.
    public static class Engine
    {
        internal const BindingFlags Methods = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        internal static readonly List<GameObject> Scene = new List<GameObject>();

        // One frame of that many seconds: Start on components not yet started, then Update, on active objects.
        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            foreach (var component in Active().Where(component => !component.started))
            {
                component.started = true;
                Call(component, "Start");
            }
            foreach (var component in Active())
            {
                Call(component, "Update");
            }
        }

        // A new scene: only the objects given to DontDestroyOnLoad stay.
        public static void NewScene() => Scene.Where(gameObject => !gameObject.kept).ToList().ForEach(Object.Destroy);

        internal static void Call(Component component, string method) =>
            component.GetType().GetMethod(method, Methods, Type.EmptyTypes)?.Invoke(component, null);

        private static List<Component> Active() =>
            Scene.Where(gameObject => gameObject.activeSelf).SelectMany(gameObject => gameObject.components).ToList();
    }

    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1;
    }

    public static class Mathf
    {
        public static int FloorToInt(float f) => (int)Math.Floor(f);
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key) => ints.GetValueOrDefault(key);
        public static void SetInt(string key, int value) => ints[key] = value;
        public static void DeleteAll() => ints.Clear();
    }
}
