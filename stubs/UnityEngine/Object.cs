// Stand-in for the Unity engine (the host program): UnityEngine.Object, ScriptableObject and the component
// model, only what this module calls, with Unity's part done as Unity does it: lifecycle messages are sent,
// and new assets and components get their serialized fields filled by the Serializer.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool awake;
        internal bool destroyed;

        public string name { get; set; } = string.Empty;

        /// <summary>
        /// False for null and for a destroyed object.
        /// </summary>
        public static implicit operator bool(Object obj) => !ReferenceEquals(obj, null) && !obj.destroyed;

        /// <summary>
        /// Sends OnDisable (when enabled) and OnDestroy to the object, or to each component of a GameObject.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (!obj) return;
            var targets = obj is GameObject gameObject ? gameObject.components.ToArray() : new[] { obj };
            foreach (var target in targets)
            {
                if (target.awake && !(target is Component component && !component.gameObject.activeSelf))
                    SendMessage(target, "OnDisable");
                if (target.awake)
                    SendMessage(target, "OnDestroy");
                target.destroyed = true;
                (target as Component)?.gameObject.components.Remove((Component)target);
            }
            obj.destroyed = true;
        }

        /// <summary>
        /// Calls the message method the object's class declares, public or not, as Unity does.
        /// </summary>
        internal static void SendMessage(Object target, string message)
        {
            for (var type = target.GetType(); type != null; type = type.BaseType)
            {
                var method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly,
                    null, Type.EmptyTypes, null);
                if (method == null) continue;
                method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
                return;
            }
        }

        public override string ToString() => $"{name} ({GetType().Name})";
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            var instance = (T)Activator.CreateInstance(typeof(T), true);
            Serializer.FillDefaults(instance);
            instance.awake = true;
            SendMessage(instance, "Awake");
            SendMessage(instance, "OnEnable");
            return instance;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
    }

    public class MonoBehaviour : Component
    {
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name = "")
        {
            this.name = name;
        }

        public bool activeSelf { get; private set; } = true;

        public T AddComponent<T>() where T : Component
        {
            var component = (T)Activator.CreateInstance(typeof(T), true);
            component.gameObject = this;
            Serializer.FillDefaults(component);
            components.Add(component);
            if (activeSelf) Enable(component);
            return component;
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            activeSelf = value;
            foreach (var component in components.ToArray())
            {
                if (value) Enable(component);
                else if (component.awake) SendMessage(component, "OnDisable");
            }
        }

        private static void Enable(Component component)
        {
            if (!component.awake)
            {
                component.awake = true;
                SendMessage(component, "Awake");
            }
            SendMessage(component, "OnEnable");
        }
    }

    public sealed class Sprite : Object
    {
    }

    public class Texture : Object
    {
    }
}
