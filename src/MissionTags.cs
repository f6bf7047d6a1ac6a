/*
 * Tags are assets that each list mission sheets, and tag tables group tags of one type to answer
 * membership questions.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Rentetor.ValleLia.Missions
{
    public abstract class MissionTag : RentetorScriptableObject
    {
        [SerializeField]
        private List<MissionSheet> _sheets;

        /// <summary>
        /// A null sheet list counts as not containing the sheet.
        /// </summary>
        public bool Contains(MissionSheet sheet) => _sheets?.Contains(sheet) ?? false;
        /// <summary>
        /// Adds the tagged sheets to the caller's collection, leaving out nulls and duplicates.
        /// </summary>
        public void Fill(List<MissionSheet> variants) => variants.AddRangeNotNullNoDuplicate(_sheets);
        public void Fill(HashSet<MissionSheet> variants) => variants.AddRangeNotNullNoDuplicate(_sheets);
    }

    public abstract class MissionTagsTable<TMissionTag> : RentetorScriptableObject where TMissionTag : MissionTag
    {
        [SerializeField]
        protected List<TMissionTag> _tags;

        /// <summary>
        /// True as soon as any tag lists the sheet.
        /// </summary>
        public bool Contains(MissionSheet sheet)
        {
            foreach (var tag in _tags)
                if (tag.Contains(sheet))
                    return true;
            return false;
        }

        private void RemoveIndex(int index)
        {

        }
    }
}
