// Small working replacement for the maker's toolkit (outside code): progress reporting, serialized matrices
// and texture tables, written from their callers here.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Rentetor.Tools.Reporting
{
    public interface ITaskProgressReporter
    {
        void Start(string taskName, string description);
        void ReportProgress(string message, float progress);
        void Completed(string message);
    }

    /// <summary>
    /// Reports a sub-task into its slice of the parent's progress; disposing it moves on to the next slice.
    /// </summary>
    public sealed class SubTaskProgressReporter : ITaskProgressReporter, IDisposable
    {
        private readonly ITaskProgressReporter _parent;
        private readonly int _count;
        private int _index;

        internal SubTaskProgressReporter(ITaskProgressReporter parent, int count)
        {
            _parent = parent;
            _count = count;
        }

        public void Start(string taskName, string description) => ReportProgress(taskName, 0f);

        public void ReportProgress(string message, float progress) => _parent?.ReportProgress(message, (_index + progress) / _count);

        public void Completed(string message) => ReportProgress(message, 1f);

        public void Dispose() => _index++;
    }

    public static class TaskProgressReporterExtensions
    {
        /// <summary>
        /// The sub-reporter of the parent's next of count slices; a null parent reports nowhere.
        /// </summary>
        public static SubTaskProgressReporter PoolSubTask(this ITaskProgressReporter reporter, int count, ref SubTaskProgressReporter subReporter)
            => subReporter ??= new SubTaskProgressReporter(reporter, count);
    }
}

namespace Rentetor.Tools.Serialization
{
    [Serializable]
    public class SerializedMatrix<T>
    {
        private T[,] _matrix;

        public SerializedMatrix(T[,] matrix)
        {
            _matrix = matrix;
        }

        public T[,] Matrix
        {
            get => _matrix;
            set => _matrix = value;
        }

        /// <summary>
        /// Setting it resizes the matrix, keeping the cells inside both sizes.
        /// </summary>
        public Vector2Int Size
        {
            get => _matrix == null ? default : new Vector2Int(_matrix.GetLength(0), _matrix.GetLength(1));
            set
            {
                var resized = new T[value.x, value.y];
                for (int x = 0; x < Math.Min(value.x, Size.x); x++)
                    for (int y = 0; y < Math.Min(value.y, Size.y); y++)
                        resized[x, y] = _matrix[x, y];
                _matrix = resized;
            }
        }
    }
}

namespace Rentetor.Tools.Tables.Generic
{
    /// <summary>
    /// An asset of key and texture pairs.
    /// </summary>
    public class TextureTable<TKey> : RentetorScriptableObject
    {
        [Serializable]
        public class Entry
        {
            public TKey key;
            public Texture texture;
        }

        [SerializeField] private List<Entry> _entries;

        public bool TryGetValue(TKey key, out Texture texture)
        {
            var entry = _entries.Find(e => EqualityComparer<TKey>.Default.Equals(e.key, key));
            texture = entry?.texture;
            return entry != null;
        }
    }
}

// Imported by this module, with nothing used from them.
namespace Rentetor.Tools.ResourceHandling
{
}

namespace Rentetor.Tools.UI
{
}
