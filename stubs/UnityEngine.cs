// Stand-in for the Unity engine: only the members that the plug-in, the start and the tests call.
// In the game the real engine takes its place.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class GameObject
    {
        public string name;
        public Transform transform;
        internal bool active = true;
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        // As in Unity, a new component's Awake runs as it is added.
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            typeof(T).GetMethod("Awake", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, null);
            return component;
        }

        public void SetActive(bool value) => active = value;
    }

    public class Component
    {
        internal GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string name => gameObject.name;

        // This object and all below it, depth first in child order; inactive objects and all below
        // them are skipped unless includeInactive is true.
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var found = new List<T>();
            transform.Collect(found, includeInactive);
            return found.ToArray();
        }
    }

    public class Transform : Component
    {
        public Transform parent { get; private set; }
        readonly List<Transform> children = new List<Transform>();

        public void SetParent(Transform newParent)
        {
            parent = newParent;
            newParent.children.Add(this);
        }

        internal void Collect<T>(List<T> found, bool includeInactive)
        {
            if (!gameObject.active && !includeInactive) return;
            found.AddRange(gameObject.components.OfType<T>());
            foreach (var child in children) child.Collect(found, includeInactive);
        }
    }

    public class MonoBehaviour : Component { }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }
}
