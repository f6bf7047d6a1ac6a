/*
 * Builds mission sheets, narration tags and their tables in code, and checks how they are found:
 * exact id lookup, case-insensitive and fuzzy best match, the cached sheet list, pooled lists of
 * minibosses and of unique ids, and which tags hold a sheet.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Rentetor.ValleLia.Missions.Tests
{
    public class FindingTests
    {
        [Fact]
        public void TableFindsSheetsByIdAndByBestMatch()
        {
            // The lookups below match these asset names as sheet ids.
            var ambush = Make.Asset<MissionSheet>("Forest.Ambush");
            var escort = Make.Asset<MissionSheet>("Forest.Escort");
            // Only this sheet is flagged as a miniboss mission, so PoolMiniboss yields it alone.
            var boss = Make.Asset<MissionSheet>("Desert.Boss").SetField("_isMiniBossMission", true);
            var table = Make.Asset<MissionsTable>("Missions").SetField("_sheets", new List<MissionSheet> { ambush, escort, boss });

            // GetSheet is exact and case-sensitive: a lower-case spelling and an unknown id both
            // give null.
            Assert.Same(escort, table.GetSheet("Forest.Escort"));
            Assert.Null(table.GetSheet("forest.escort"));
            Assert.Null(table.GetSheet("Unknown"));
            // TryGetBestMatch accepts what GetSheet rejects: a case difference, and "fesc", whose
            // letters occur in that order in "Forest.Escort" but not in "Forest.Ambush".
            Assert.True(table.TryGetBestMatch("forest.escort", out var match));
            Assert.Same(escort, match);
            Assert.True(table.TryGetBestMatch("fesc", out match));
            Assert.Same(escort, match);
            // The same list instance comes back on each call, so a caller that changed it would
            // change what every later caller sees.
            Assert.Same(table.GetAllSheets(), table.GetAllSheets());
            // The using block disposes what PoolMiniboss returns, so the list is read only inside
            // the block.
            using (table.PoolMiniboss(out var minibosses))
                Assert.Equal(new[] { boss }, minibosses);
            // The repeated ambush yields one id, and ids keep first-seen order.
            using (new List<MissionSheet> { ambush, escort, ambush }.PoolIds(out var ids))
                Assert.Equal(new[] { "Forest.Ambush", "Forest.Escort" }, ids);
        }

        /// <summary>
        /// A case-insensitive exact id beats a fuzzy candidate even when that candidate comes
        /// earlier and a null entry comes before both.
        /// </summary>
        [Fact]
        public void ExactIdWinsOverABetterEarlierFuzzyMatch()
        {
            var longer = Make.Asset<MissionSheet>("Ambush.Night");
            var exact = Make.Asset<MissionSheet>("Ambush");
            var table = Make.Asset<MissionsTable>("Missions").SetField("_sheets", new List<MissionSheet> { null, longer, exact });

            // "AMBUSH" equals "Ambush" ignoring case, so the exact sheet wins although
            // "Ambush.Night" also starts with it.
            Assert.True(table.TryGetBestMatch("AMBUSH", out var match));
            Assert.Same(exact, match);
            // "AmbN" fits only "Ambush.Night", so the fuzzy match picks it when no id is equal.
            Assert.True(table.TryGetBestMatch("AmbN", out match));
            Assert.Same(longer, match);
        }

        [Fact]
        public void TagsHoldTheirSheetsAndTablesFindTheTagsOfASheet()
        {
            var a = Make.Asset<MissionSheet>("A");
            var b = Make.Asset<MissionSheet>("B");
            var c = Make.Asset<MissionSheet>("C");
            // Story holds a null between a and b; Contains and Fill skip it, as the set count of 2
            // confirms.
            var story = Make.Asset<MissionNarrationTag>("Story").SetField("_sheets", new List<MissionSheet> { a, null, b });
            var side = Make.Asset<MissionNarrationTag>("Side").SetField("_sheets", new List<MissionSheet> { b });
            var table = Make.Asset<MissionNarrationTagsTable>("Tags").SetField("_tags", new List<MissionNarrationTag> { story, side });

            Assert.True(story.Contains(a));
            Assert.False(side.Contains(a));
            var list = new List<MissionSheet> { b };
            // Fill appends only sheets the list lacks: b stays first, a is added, and b is not
            // added a second time.
            story.Fill(list);
            Assert.Equal(new[] { b, a }, list);
            var set = new HashSet<MissionSheet>();
            story.Fill(set);
            Assert.Equal(2, set.Count);

            Assert.True(table.Contains(b));
            Assert.False(table.Contains(c));
            var tags = new List<MissionNarrationTag> { side };
            // Unlike Fill, FillTags neither clears nor deduplicates: side was already present and
            // is appended again after story, in table order.
            table.FillTags(b, tags);
            Assert.Equal(new[] { side, story, side }, tags);
        }
    }
}
