// Small working replacement for the maker's toolkit (outside code): the Rentetor namespace's base asset and
// the extensions this module calls, written from their callers here.
using System.Collections.Generic;
using UnityEngine;

namespace Rentetor
{
    public class RentetorScriptableObject : ScriptableObject
    {
    }

    public static class RentetorExtensions
    {
        /// <summary>
        /// True for null and for a destroyed Unity object.
        /// </summary>
        public static bool IsNull(this object obj) => obj == null || (obj is UnityEngine.Object unityObject && !unityObject);

        public static bool IsNotNull(this object obj) => !obj.IsNull();

        /// <summary>
        /// Null for a missing or destroyed object, so that ?. can follow.
        /// </summary>
        public static T Safe<T>(this T obj) where T : UnityEngine.Object => obj ? obj : null;

        /// <summary>
        /// Marks an asset changed so the editor saves it; outside the editor there is nothing to do.
        /// </summary>
        public static void RentetorSetDirty(this UnityEngine.Object obj, bool saveNow = false)
        {
        }

        public static void AddNotNullNoDuplicate<T>(this ICollection<T> collection, T item)
        {
            if (item.IsNotNull() && !collection.Contains(item))
                collection.Add(item);
        }

        public static void AddRangeNotNullNoDuplicate<T>(this ICollection<T> collection, IEnumerable<T> items)
        {
            foreach (var item in items)
                collection.AddNotNullNoDuplicate(item);
        }
    }
}

namespace Rentetor.Values
{
    /// <summary>
    /// An asset holding a list, exposed as it is.
    /// </summary>
    public class ListValue<T> : RentetorScriptableObject
    {
        [SerializeField] private List<T> _value;

        public List<T> Value => _value;
    }
}

namespace Rentetor.Extensions.StringExt
{
    public static class StringExtensions
    {
        /// <summary>
        /// True when every pattern character appears in the string in order, ignoring case. The score is
        /// assigned, not added: each matched character scores 1, 5 more when it follows the previous match and
        /// 10 more at a word start; each character of the string left unmatched costs 1.
        /// </summary>
        public static bool FuzzyMatch(this string str, string pattern, ref int score)
        {
            score = 0;
            int matched = 0;
            int previous = -2;
            for (int i = 0; i < str.Length && matched < pattern.Length; i++)
            {
                if (char.ToLowerInvariant(str[i]) != char.ToLowerInvariant(pattern[matched]))
                    continue;
                score += 1;
                if (i == previous + 1)
                    score += 5;
                if (i == 0 || !char.IsLetterOrDigit(str[i - 1]) || (char.IsUpper(str[i]) && char.IsLower(str[i - 1])))
                    score += 10;
                previous = i;
                matched++;
            }
            score -= str.Length - matched;
            return matched == pattern.Length;
        }
    }
}
