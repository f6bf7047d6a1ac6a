/*
 * An asset holds the full list of mission sheets. It finds a sheet by exact id or by best fuzzy
 * match, and collects mini-boss missions into a pooled list.
 */
using System.Collections.Generic;
using Rentetor.Tools;
using Rentetor.Extensions.StringExt;
using UnityEngine;

namespace Rentetor.ValleLia.Missions
{
    [CreateAssetMenu(fileName = "MissionsTable", menuName = "ValleLia/Missions/MissionsTable")]
    public class MissionsTable : RentetorScriptableObject
    {
        [SerializeField]
        private List<MissionSheet> _sheets;

        public List<MissionSheet> GetAllSheets() => _sheets;

        /// <summary>
        /// Uses case-sensitive string equality on the asset-name id, returns the first hit, and
        /// returns null when none matches.
        /// </summary>
        public MissionSheet GetSheet(string id)
        {
            foreach (var sheet in _sheets)
                if (sheet != null && sheet.UniqueId == id)
                    return sheet;

            return null;
        }

        /// <summary>
        /// A case-insensitive exact id returns at once. Otherwise a FuzzyMatch hit always beats a
        /// miss, and among sheets of the same kind only a strictly higher score replaces the
        /// current pick. Example: a miss scoring 5 is taken first, a later hit scoring 2 replaces
        /// it, and any miss after that is skipped.
        /// </summary>
        public bool TryGetBestMatch(string idPattern, out MissionSheet bestMatch)
        {
            int bestScore = int.MinValue;
            bestMatch = null;
            bool bestIsMatch = false;
            int score = 0;
            foreach (var sheet in _sheets)
            {
                if (sheet.IsNull())
                    continue;
                var id = sheet.UniqueId;

                if (string.Compare(idPattern, id, System.StringComparison.OrdinalIgnoreCase) == 0)
                {
                    bestMatch = sheet;
                    return true;
                }

                bool isMatch = id.FuzzyMatch(idPattern, ref score);
                if (bestIsMatch && !isMatch)
                    continue;
                if (!(isMatch && !bestIsMatch) && score <= bestScore)
                    continue;

                bestIsMatch = isMatch;
                bestMatch = sheet;
                bestScore = score;
            }

            // Any non-null sheet becomes a pick on the first pass because the initial best score is
            // int.MinValue, so this is true whenever the table holds a sheet.
            return bestMatch.IsNotNull();
        }

        /// <summary>
        /// Sheets flagged as mini-boss missions are added in table order, and the out list is tied
        /// to the returned handle.
        /// </summary>
        public PoolableList<MissionSheet> PoolMiniboss(out List<MissionSheet> minibosses)
        {
            var pooled = PoolableList<MissionSheet>.Pool(out minibosses);
            foreach (var sheet in _sheets)
                if (sheet.IsMiniBossMission)
                    minibosses.Add(sheet);
            return pooled;
        }
    }
}
