/*
 * Maps characteristics to whole numbers through a serialized list of entries; Get returns the
 * value of the first entry whose characteristic matches, or 0 when none does.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Rentetor.ValleLia.Characteristics
{
    /// <summary>
    /// Values of characteristics; a characteristic it lacks is 0.
    /// </summary>
    [CreateAssetMenu(fileName = "Stats", menuName = "ValleLia/Characteristics/Stats")]
    public class Stats : RentetorScriptableObject
    {
        [Serializable]
        public class Entry
        {
            public Characteristic characteristic;
            public int value;
        }

        [SerializeField] private List<Entry> _values;

        /// <summary>
        /// Find stops at the first match, so with a characteristic listed twice the earlier value
        /// wins.
        /// </summary>
        public int Get(Characteristic characteristic) => _values.Find(v => v.characteristic == characteristic)?.value ?? 0;
    }
}
