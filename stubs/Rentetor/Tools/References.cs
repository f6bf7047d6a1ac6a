// Small working replacement for the maker's toolkit (outside code): reference assets, which hold a runtime
// value and tell their listeners when it changes, written from their callers here.
using System;

namespace Rentetor.Tools.References
{
    public class Reference<T> : RentetorScriptableObject where T : UnityEngine.Object
    {
        [NonSerialized] private T _object;

        public event Action OnChanged;

        public T Object => _object;

        public bool HasValue => _object != null;

        public virtual void SetObject(T obj)
        {
            _object = obj;
            InvokeOnChanged();
        }

        protected void InvokeOnChanged() => OnChanged?.Invoke();
    }

    public static class ReferenceExtensions
    {
        public static T SafeGetObject<T>(this Reference<T> reference) where T : UnityEngine.Object
            => reference.IsNotNull() ? reference.Object : null;
    }
}

namespace Rentetor.Tools
{
    using Rentetor.Tools.References;

    public static class ReferenceSetExtensions
    {
        public static void SafeSetObject<T>(this Reference<T> reference, T obj) where T : UnityEngine.Object
        {
            if (reference.IsNotNull())
                reference.SetObject(obj);
        }
    }
}

namespace Rentetor.Tools.FSM
{
    /// <summary>
    /// A condition asset of the toolkit's state machines.
    /// </summary>
    public abstract class FsmCondition : RentetorScriptableObject
    {
        public abstract bool IsValid();
    }
}
