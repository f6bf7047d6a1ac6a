// Small working replacement for the maker's toolkit (outside code): the collection helpers and pooled lists
// of Rentetor.Tools that this module calls, written from their callers here.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Rentetor.Tools
{
    public static class CollectionExtensions
    {
        private static readonly System.Random Generator = new System.Random();

        public static T SafeGet<T>(this IList<T> list, int index) => list.SafeGetWithDefault(index);

        /// <summary>
        /// The default value when the list is null or the index is outside it.
        /// </summary>
        public static T SafeGetWithDefault<T>(this IList<T> list, int index)
            => list != null && index >= 0 && index < list.Count ? list[index] : default;

        public static int SafeCount<T>(this ICollection<T> collection) => collection?.Count ?? 0;

        public static bool IsNullOrEmpty(this string str) => string.IsNullOrEmpty(str);

        public static bool IsNullOrEmpty<T>(this IEnumerable<T> items) => items == null || !items.Any();

        /// <summary>
        /// A random item, or the default value for an empty list.
        /// </summary>
        public static T Random<T>(this IList<T> list) => list.Count == 0 ? default : list[Generator.Next(list.Count)];

        public static string ToCulture(this int value) => value.ToString(CultureInfo.CurrentCulture);

        /// <summary>
        /// Copies the items into a pooled list; the caller disposes the returned handle.
        /// </summary>
        public static PoolableList<T> Pool<T>(this IEnumerable<T> items, out List<T> list)
        {
            var pooled = PoolableList<T>.Pool(out list);
            list.AddRange(items);
            return pooled;
        }

        public static string ConcatToString<T>(this IEnumerable<T> items, string separator) => string.Join(separator, items);
    }

    /// <summary>
    /// Lends a cleared list from a shared pool; Free (or Dispose) takes it back.
    /// </summary>
    public sealed class PoolableList<T> : IDisposable
    {
        private static readonly Stack<List<T>> FreeLists = new Stack<List<T>>();

        public List<T> List { get; private set; }

        public static PoolableList<T> Pool() => new PoolableList<T> { List = FreeLists.Count > 0 ? FreeLists.Pop() : new List<T>() };

        public static PoolableList<T> Pool(out List<T> list)
        {
            var pooled = Pool();
            list = pooled.List;
            return pooled;
        }

        public void Free()
        {
            if (List == null) return;
            List.Clear();
            FreeLists.Push(List);
            List = null;
        }

        public void Dispose() => Free();
    }
}
