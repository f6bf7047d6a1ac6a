/*
 * Tests mission objectives and the code that reads them: the main objective view's text, a sheet's
 * objective queries, FSM conditions that read a shared MissionSheetReference, and the choice of
 * reinforcements by room completion count. Assets are built in code and wired with SetField as an
 * asset file would wire them.
 */
using System.Collections.Generic;
using Rentetor.Tools;
using Rentetor.Tools.ContextualizedText;
using Rentetor.ValleLia.Characteristics;
using Rentetor.ValleLia.LevelBuilding;
using Rentetor.ValleLia.Missions.Flow;
using UnityEngine;
using Xunit;

namespace Rentetor.ValleLia.Missions.Tests
{
    public class ObjectiveTests
    {
        /// <summary>
        /// Leaving stats null gives an objective with no values, used to check the fallbacks.
        /// </summary>
        private static MissionObjective Objective(MissionObjectiveType type, Stats stats = null)
            => Make.Asset<MissionObjective>("Objective").SetField("_objectiveType", type).SetField("_stats", stats);

        [Fact]
        public void MainObjectiveViewShowsTurnsLeftWithVariablesAndKeywords()
        {
            // The format refers to this characteristic as [Turns]-free [TURNCOUNT] and to the next
            // one as [Enemies], without the suffix of its asset name.
            var turns = Make.Asset<Characteristic>("Turns.characteristic");
            var enemies = Make.Asset<Characteristic>("Enemies.characteristic");
            var stats = Make.Asset<Stats>("Stats").SetField("_values", new List<Stats.Entry>
            {
                new Stats.Entry { characteristic = turns, value = 5 },
                new Stats.Entry { characteristic = enemies, value = 4 },
            });
            // Only enemies is listed as a variable; [TURNCOUNT] comes from the view's turns
            // characteristic, {ogre} from the formatter's keyword, and [Other] names nothing and
            // stays as written.
            var type = Make.Asset<MissionObjectiveType>("Defeat.type")
                .SetField("_format", "Beat [Enemies] {ogre}s in [TURNCOUNT], [Other]")
                .SetField("_variables", new List<Characteristic> { enemies });
            var sheet = Make.Asset<MissionSheet>("Sheet").SetField("_objectives", new List<MissionObjective> { Objective(type, stats) });
            var formatter = Make.Asset<Formatter>("Formatter").SetField("_keywords", new List<KeywordAsset>
            {
                Make.Asset<KeywordAsset>("ogre").SetField("_displayName", "Ogre"),
            });
            var ui = new GameObject();
            var text = ui.AddComponent<RentetorText>();
            var view = ui.AddComponent<MainObjectiveView>().SetField("_text", text).SetField("_formatter", formatter).SetField("_turnsCount", turns);

            // Worked: enemies holds 4 and fills [Enemies], turns holds 5 and fills [TURNCOUNT],
            // the keyword gives "Ogre", so the text is "Beat 4 Ogres in 5, [Other]".
            view.Set(sheet);
            Assert.Equal("Beat 4 Ogres in 5, [Other]", text.Text);
            // With 5 as the second argument the turn count shown drops from 5 to 1; each Set call
            // rebuilds the text.
            view.Set(sheet, 5);
            Assert.Equal("Beat 4 Ogres in 1, [Other]", text.Text);
            // A null sheet and a sheet without objectives both show the fixed "NO OBJECTIVE" text.
            view.Set(null);
            Assert.Equal("NO OBJECTIVE", text.Text);
            view.Set(Make.Asset<MissionSheet>("Empty"));
            Assert.Equal("NO OBJECTIVE", text.Text);

            // Without stats GetValue returns -1, and Format(3) fills only the turn count, leaving
            // [Enemies] and {ogre} as written.
            var withoutStats = Objective(type);
            Assert.Equal(-1, withoutStats.GetValue(turns));
            Assert.Equal("Beat [Enemies] {ogre}s in 3, [Other]", withoutStats.Format(3));
        }

        [Fact]
        public void SheetAnswersWhichObjectivesItHas()
        {
            var defeat = Make.Asset<MissionObjectiveType>("Defeat");
            var rescue = Make.Asset<MissionObjectiveType>("Rescue");
            var escape = Make.Asset<MissionObjectiveType>("Escape");
            // The main list starts with a null entry, yet ObjectivesCount is 3: both main entries,
            // null included, plus the secondary one.
            var sheet = Make.Asset<MissionSheet>("Sheet")
                .SetField("_objectives", new List<MissionObjective> { null, Objective(defeat) })
                .SetField("_secondaryObjectives", new List<MissionObjective> { Objective(rescue) });
            var wanted = Make.Asset<ObjectiveTypeList>("Wanted");
            wanted.Value.AddRange(new[] { defeat, rescue });

            Assert.True(sheet.HasObjective);
            Assert.Equal(3, sheet.ObjectivesCount);
            // HasObjectiveOfType also searches secondary objectives, since rescue appears only
            // there.
            Assert.True(sheet.HasObjectiveOfType(rescue));
            Assert.False(sheet.HasObjectiveOfType(escape));
            // HasObjectivesOfType needs every listed type; adding escape, which no objective has,
            // turns it false.
            Assert.True(sheet.HasObjectivesOfType(wanted.Value));
            wanted.Value.Add(escape);
            Assert.False(sheet.HasObjectivesOfType(wanted.Value));

            var secondaryOnly = Make.Asset<MissionSheet>("Secondary").SetField("_secondaryObjectives", new List<MissionObjective> { Objective(rescue) });
            // HasObjective looks at main objectives only, so a sheet with only a secondary one
            // answers false.
            Assert.False(secondaryOnly.HasObjective);
        }

        [Fact]
        public void FsmConditionsReadTheReferencedMission()
        {
            // Both conditions read this one reference, so each SetObject call changes both
            // answers.
            var reference = Make.Asset<MissionSheetReference>("Selected");
            var boss = Make.Asset<IsBossMissionCondition>("IsBoss").SetField("_reference", reference);
            var inList = Make.Asset<MissionIsInListCondition>("InList").SetField("_reference", reference);
            var listed = Make.Asset<MissionSheet>("Listed").SetField("_isBossMission", true);
            var miniboss = Make.Asset<MissionSheet>("Miniboss").SetField("_isMiniBossMission", true);
            inList.SetField("_validMissions", new List<MissionSheet> { listed });

            // While the reference holds no sheet, both conditions are false.
            Assert.False(boss.IsValid());
            Assert.False(inList.IsValid());
            reference.SetObject(listed);
            Assert.True(boss.IsValid());
            Assert.True(inList.IsValid());
            reference.SetObject(miniboss);
            // A miniboss sheet passes the boss condition while _allowMiniboss keeps the value it
            // is created with, and fails once it is set false.
            Assert.True(boss.IsValid());
            Assert.False(inList.IsValid());
            boss.SetField("_allowMiniboss", false);
            Assert.False(boss.IsValid());
            // A condition with no reference assigned answers false rather than throwing.
            Assert.False(Make.Asset<IsBossMissionCondition>("NoReference").IsValid());

            int changes = 0;
            reference.OnChanged += () => changes++;
            // OnChanged fires on every set, even when the value does not change: two identical
            // sets give 2.
            reference.Biome = EBiome.Forest;
            reference.Biome = EBiome.Forest;
            Assert.Equal(2, changes);
            Assert.Equal(EBiome.Forest, reference.Biome);
        }

        [Fact]
        public void ReinforcementsComeFromTheFirstMatchingRoomProfile()
        {
            var early = Make.Asset<EnemyReinforcementsConfig>("Early");
            var late = Make.Asset<EnemyReinforcementsConfig>("Late");
            var fallback = Make.Asset<EnemyReinforcementsConfig>("Fallback");
            // Profiles are tried in list order and the null one is skipped; First covers counts up
            // to 1, Second 1 to 5, so a count of 1 fits both.
            var profiles = new List<RoomProfileConfig>
            {
                Make.Asset<RoomProfileConfig>("First").SetField("_maxCompletionCount", 1).SetField("_reinforcements", early),
                null,
                Make.Asset<RoomProfileConfig>("Second").SetField("_minCompletionCount", 1).SetField("_maxCompletionCount", 5).SetField("_reinforcements", late),
            };
            var sheet = Make.Asset<MissionSheet>("Sheet").SetField("_roomProfiles", profiles).SetField("_reinforcements", fallback);

            // Count 1 fits both profiles and the earlier one wins; count 5 reaches Second's
            // inclusive maximum; count 9 fits none and falls back to the sheet's own
            // reinforcements.
            Assert.Same(early, sheet.GetReinforcementsConfig(new RoomSeedsConfig { completionCount = 1 }));
            Assert.Same(late, sheet.GetReinforcementsConfig(new RoomSeedsConfig { completionCount = 5 }));
            Assert.True(sheet.TryGetReinforcementsConfig(new RoomSeedsConfig { completionCount = 9 }, out var config));
            Assert.Same(fallback, config);
            // With no fallback either, TryGetReinforcementsConfig returns false.
            sheet.SetField("_reinforcements", null);
            Assert.False(sheet.TryGetReinforcementsConfig(new RoomSeedsConfig { completionCount = 9 }, out _));
        }
    }
}
