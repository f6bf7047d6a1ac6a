// Stand-in for Unity's Addressables and Localization packages (part of the host program): assets load by key
// from the catalog a build would make, and loads and releases are counted so a leak can be seen.
using System;
using System.Collections.Generic;
using UnityEngine.ResourceManagement.AsyncOperations;

namespace UnityEngine.ResourceManagement.AsyncOperations
{
    public struct AsyncOperationHandle<TObject>
    {
        internal AsyncOperationHandle(TObject result)
        {
            Result = result;
        }

        public TObject Result { get; }

        public TObject WaitForCompletion() => Result;
    }
}

namespace UnityEngine.AddressableAssets
{
    [Serializable]
    public class AssetReferenceAtlasedSprite
    {
        [SerializeField] private string _key;

        public AssetReferenceAtlasedSprite(string key)
        {
            _key = key;
        }

        public object RuntimeKey => _key;

        public bool RuntimeKeyIsValid() => !string.IsNullOrEmpty(_key);
    }

    public static class Addressables
    {
        /// <summary>
        /// The content catalog a build makes: each key to its asset.
        /// </summary>
        public static readonly Dictionary<object, Object> Catalog = new Dictionary<object, Object>();

        /// <summary>
        /// Handles loaded and not released yet.
        /// </summary>
        public static int HandlesInUse { get; private set; }

        public static AsyncOperationHandle<TObject> LoadAssetAsync<TObject>(object key)
        {
            HandlesInUse++;
            return new AsyncOperationHandle<TObject>(Catalog.TryGetValue(key, out var asset) && asset is TObject result ? result : default);
        }

        public static void Release<TObject>(AsyncOperationHandle<TObject> handle)
        {
            HandlesInUse--;
        }
    }
}

namespace UnityEngine.Localization
{
    /// <summary>
    /// The name a persistent variable type shows under in the editor.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class DisplayNameAttribute : Attribute
    {
        public DisplayNameAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }
}

namespace UnityEngine.Localization.SmartFormat.PersistentVariables
{
    [Serializable]
    public class Variable<T>
    {
        [SerializeField] private T _value;

        public T Value
        {
            get => _value;
            set => _value = value;
        }
    }
}
