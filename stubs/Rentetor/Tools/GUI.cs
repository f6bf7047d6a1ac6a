// Small working replacement for the maker's toolkit (outside code): selectable UIs that set up their
// elements, value targets, links and localized-string variables, written from their callers here.
using System.Collections.Generic;
using Rentetor.Tools.ContextualizedText;
using Rentetor.Tools.References;
using UnityEngine;

namespace Rentetor.Tools.GUI
{
    public interface IUpdateable
    {
    }

    public interface IUpdateable<T> : IUpdateable
    {
        void RegisterUpdateCallback(T callback, bool toggle);
    }

    /// <summary>
    /// A part of a selectable UI, set up by its UI with the selected instance.
    /// </summary>
    public abstract class SelectableUiElement<T> : MonoBehaviour
    {
        public T Current { get; private set; }

        protected abstract void SetUp(T instance);

        internal void Select(T instance)
        {
            Current = instance;
            SetUp(instance);
        }
    }

    /// <summary>
    /// Sets each of its elements up with the instance it is given.
    /// </summary>
    public class SelectableAssetUI<T, TRef, TElement> : MonoBehaviour
        where T : UnityEngine.Object where TRef : Reference<T> where TElement : SelectableUiElement<T>
    {
        [SerializeField] private List<TElement> _elements;

        public void SetInstance(T instance)
        {
            foreach (var element in _elements)
                element.Select(instance);
        }
    }

    /// <summary>
    /// Follows its reference while enabled: its elements are set up with the reference's object.
    /// </summary>
    public class SelectableUI<T, TRef, TElement> : SelectableAssetUI<T, TRef, TElement>
        where T : UnityEngine.Object where TRef : Reference<T> where TElement : SelectableUiElement<T>
    {
        [SerializeField] private TRef _reference;

        private void OnEnable()
        {
            _reference.OnChanged += Refresh;
            Refresh();
        }

        private void OnDisable() => _reference.OnChanged -= Refresh;

        private void Refresh() => SetInstance(_reference.Object);
    }
}

namespace Rentetor.Tools.GUI.Popups
{
    /// <summary>
    /// Opens a popup about the linked item when pointed at.
    /// </summary>
    public class LinkTrigger : MonoBehaviour
    {
        public IContextualizable Link { get; set; }
    }

    public static class LinkTriggerExtensions
    {
        public static void SafeSetLink(this LinkTrigger trigger, IContextualizable link)
        {
            if (trigger.IsNotNull())
                trigger.Link = link;
        }
    }
}

namespace Rentetor.Tools.ValueTarget
{
    /// <summary>
    /// A component that shows a value (a toggle, a number, an image).
    /// </summary>
    public abstract class ValueTarget<T> : MonoBehaviour
    {
        public T Value { get; set; }
    }

    public class BoolTarget : ValueTarget<bool>
    {
    }

    public class IntTarget : ValueTarget<int>
    {
    }

    public class SpriteTarget : ValueTarget<Sprite>
    {
    }

    public class TextureTarget : ValueTarget<Texture>
    {
    }

    public static class ValueTargetExtensions
    {
        public static void SafeSetValue<T>(this ValueTarget<T> target, T value)
        {
            if (target.IsNotNull())
                target.Value = value;
        }

        public static void SafeSetValueIfChange<T>(this ValueTarget<T> target, T value)
        {
            if (target.IsNotNull() && !EqualityComparer<T>.Default.Equals(target.Value, value))
                target.Value = value;
        }
    }
}

namespace Rentetor.Tools.Localization
{
    /// <summary>
    /// Holds the persistent variable of its localized string.
    /// </summary>
    public class LocalizeStringVariable : MonoBehaviour
    {
        public object Variable { get; set; }
    }

    public static class LocalizeStringVariableExtensions
    {
        public static T SafeGetVariable<T>(this LocalizeStringVariable localize) where T : class
            => localize.IsNotNull() ? localize.Variable as T : null;

        public static void SafeSetPersistentVariable(this LocalizeStringVariable localize, object variable)
        {
            if (localize.IsNotNull())
                localize.Variable = variable;
        }
    }
}
