/*
 * Collects, in table order, the narration tags of this table that contain a given mission sheet.
 */
using Rentetor.Tools;
using System.Collections.Generic;
using UnityEngine;

namespace Rentetor.ValleLia.Missions
{
    [CreateAssetMenu(fileName = "MissionNarrationTagsTable", menuName = "ValleLia/Missions/MissionNarrationTagsTable")]
    public class MissionNarrationTagsTable : MissionTagsTable<MissionNarrationTag>
    {
        /// <summary>
        /// Appends to the caller's list without clearing it, so earlier entries remain.
        /// </summary>
        public void FillTags(MissionSheet sheet, List<MissionNarrationTag> tags)
        {
            foreach (MissionNarrationTag missionTag in _tags)
            {
                if (missionTag.Contains(sheet))
                {
                    tags.Add(missionTag);
                }
            }
        }
    }
}
