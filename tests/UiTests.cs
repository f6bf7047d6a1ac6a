/*
 * Tests the mission sheet and reward UI components against in-memory assets. Each test wires views
 * onto one GameObject and pushes a sheet or reward through a reference or view. It then checks
 * every bound target, including after clearing with null. The first test also counts Addressables
 * handles, to show that icons loaded for a sheet are released when the sheet changes, is cleared
 * or its object is destroyed.
 */
using System.Collections.Generic;
using Rentetor.Tools;
using Rentetor.Tools.GUI.Popups;
using Rentetor.Tools.Localization;
using Rentetor.Tools.ValueTarget;
using Rentetor.ValleLia.Characteristics;
using Rentetor.ValleLia.Missions.UI;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.Localization.SmartFormat.PersistentVariables;
using UnityEngine.UI;
using Xunit;

namespace Rentetor.ValleLia.Missions.Tests
{
    public class UiTests
    {
        private readonly Sprite _goldIcon = new Sprite { name = "GoldIcon" };
        /// <summary>
        /// The type's icon address is the catalog key registered in the constructor, so icon
        /// lookups for gold yield _goldIcon.
        /// </summary>
        private readonly MissionRewardType _gold = RewardTests.Type("gold", "icons/gold");
        private readonly Characteristic _turns = Make.Asset<Characteristic>("Turns");

        /// <summary>
        /// xUnit builds a new instance for each test, so this entry is in place before every test
        /// runs.
        /// </summary>
        public UiTests() => Addressables.Catalog["icons/gold"] = _goldIcon;

        /// <summary>
        /// Builds a sheet whose one objective reads Turns = 4 from its stats and pays 100 gold.
        /// withSecondary true also fills the secondary objectives and rewards and clears the boss
        /// flag. False leaves both secondary lists null and sets the boss flag, so one helper
        /// yields either the linear or the boss case.
        /// </summary>
        private MissionSheet Sheet(string name, bool withSecondary)
        {
            var stats = Make.Asset<Stats>("Stats").SetField("_values", new List<Stats.Entry> { new Stats.Entry { characteristic = _turns, value = 4 } });
            var type = Make.Asset<MissionObjectiveType>("Type").SetField("_format", "Hold [TURNCOUNT] turns");
            var objective = Make.Asset<MissionObjective>("Hold").SetField("_objectiveType", type).SetField("_stats", stats);
            var rewards = new List<MissionReward> { RewardTests.Reward(_gold, 100) };
            return Make.Asset<MissionSheet>(name).SetField("_objectives", new List<MissionObjective> { objective }).SetField("_rewards", rewards)
                .SetField("_secondaryObjectives", withSecondary ? new List<MissionObjective> { objective } : null)
                .SetField("_secondaryRewards", withSecondary ? rewards : null).SetField("_isBossMission", !withSecondary);
        }

        [Fact]
        public void SheetUiSetsItsElementsUpFromTheSelectedSheet()
        {
            var linear = Sheet("Ambush.mission", true);
            var boss = Sheet("Castle.mission", false);
            var formatter = Make.Asset<MissionObjectiveTurnsFormatter>("Formatter").SetField("_turnsCount", _turns);
            var reference = Make.Asset<MissionSheetReference>("Selected");
            var ui = new GameObject();
            // The object stays inactive while components are added and their fields set, and is
            // activated only once the wiring is done.
            ui.SetActive(false);
            var mainText = ui.AddComponent<RentetorText>();
            var mainIcon = ui.AddComponent<Image>();
            var amount = ui.AddComponent<IntTarget>();
            var secondaryText = ui.AddComponent<RentetorText>();
            var secondaryIcon = ui.AddComponent<SpriteTarget>();
            var hasSecondary = ui.AddComponent<BoolTarget>();
            var isBoss = ui.AddComponent<BoolTarget>();
            var isListed = ui.AddComponent<BoolTarget>();
            var preview = ui.AddComponent<TextureTarget>();
            var name = ui.AddComponent<RentetorText>();
            var bossPreview = new Texture();
            // The main objectives view passes its reward to this nested view, whose single amount
            // element writes into amount.
            var rewardView = ui.AddComponent<MissionRewardUiView>()
                .SetField("_elements", new List<MissionRewardUiElement> { ui.AddComponent<MissionRewardAmountView>().SetField("_target", amount) });
            ui.AddComponent<MissionSheetUi>().SetField("_reference", reference).SetField("_elements", new List<MissionSheetUiElement>
            {
                ui.AddComponent<MissionMainObjectivesView>().SetField("_text", mainText).SetField("_icon", mainIcon)
                    .SetField("_reward", rewardView).SetField("_formatter", formatter),
                ui.AddComponent<MissionSecondaryObjectivesView>().SetField("_text", secondaryText).SetField("_iconTarget", secondaryIcon)
                    .SetField("_hasObjective", hasSecondary).SetField("_formatter", formatter),
                ui.AddComponent<MissionBossPreviewTexture>().SetField("_texture", preview).SetField("_table", Make.Asset<MissionBossPreviewTextureTable>("Previews")
                    .SetField("_entries", new List<MissionBossPreviewTextureTable.Entry> { new MissionBossPreviewTextureTable.Entry { key = boss, texture = bossPreview } })),
                ui.AddComponent<MissionIsBoss>().SetField("_isBoss", isBoss),
                ui.AddComponent<MissionIsSheet>().SetField("_isInList", isListed).SetField("_validMissions", new List<MissionSheet> { linear }),
                ui.AddComponent<MissionNameView>().SetField("_text", name),
            });
            ui.SetActive(true);
            // Later checks compare against this baseline, so handles held before this point don't
            // affect them.
            int handles = Addressables.HandlesInUse;

            // Ambush.mission shows as Ambush, and [TURNCOUNT] becomes 4 from the Turns stat. Two
            // handles are held, one for the main icon and one for the secondary icon. The preview
            // stays null because the table has an entry only for the boss sheet.
            reference.SetObject(linear);
            Assert.Equal(("Ambush", "Hold 4 turns", _goldIcon, 100), (name.Text, mainText.Text, mainIcon.sprite, amount.Value));
            Assert.Equal((true, "Hold 4 turns", _goldIcon), (hasSecondary.Value, secondaryText.Text, secondaryIcon.Value));
            Assert.Equal((false, true, null), (isBoss.Value, isListed.Value, preview.Value));
            Assert.Equal(handles + 2, Addressables.HandlesInUse);

            // The boss sheet's secondary lists are null, so the secondary views clear and release
            // their handle, leaving only the main icon's.
            reference.SetObject(boss);
            Assert.Equal(("Castle", "Hold 4 turns", 100), (name.Text, mainText.Text, amount.Value));
            Assert.Equal((false, null, null), (hasSecondary.Value, secondaryText.Text, secondaryIcon.Value));
            Assert.Equal((true, false, bossPreview), (isBoss.Value, isListed.Value, preview.Value));
            Assert.Equal(handles + 1, Addressables.HandlesInUse);

            // Null resets every target to its default (null text, 0 amount, false flags) and
            // releases both handles.
            reference.SetObject(null);
            Assert.Equal((null, null, null, 0), (name.Text, mainText.Text, mainIcon.sprite, amount.Value));
            Assert.Equal((false, false, null), (isBoss.Value, isListed.Value, preview.Value));
            Assert.Equal(handles, Addressables.HandlesInUse);

            // The boss sheet takes a handle again, so reaching the baseline after Destroy shows
            // that destruction releases it.
            reference.SetObject(boss);
            Object.Destroy(ui);
            Assert.Equal(handles, Addressables.HandlesInUse);
        }

        [Fact]
        public void RewardViewSetsItsElementsUpFromTheReward()
        {
            var ui = new GameObject();
            var amount = ui.AddComponent<IntTarget>();
            var icon = ui.AddComponent<SpriteTarget>();
            var isGold = ui.AddComponent<BoolTarget>();
            var link = ui.AddComponent<LinkTrigger>();
            var localized = ui.AddComponent<LocalizeStringVariable>();
            var selected = Make.Asset<MissionRewardReference>("Selected");
            var view = ui.AddComponent<MissionRewardUiView>().SetField("_elements", new List<MissionRewardUiElement>
            {
                ui.AddComponent<MissionRewardAmountView>().SetField("_target", amount),
                ui.AddComponent<MissionRewardIconElement>().SetField("_target", icon),
                ui.AddComponent<MissionRewardIsTypeView>().SetField("_target", isGold).SetField("_types", new List<MissionRewardType> { _gold }),
                ui.AddComponent<MissionRewardSetReferenceView>().SetField("_reference", selected),
                ui.AddComponent<MissionRewardTypeLinkElement>().SetField("_link", link),
                ui.AddComponent<MissionRewardTypeLocalizationVariableView>().SetField("_variable", localized),
            });
            var purse = RewardTests.Reward(_gold, 100);

            // A 100-gold reward fills the amount and resolves the icon through the catalog.
            // Because gold is in _types, the type check is true. The reward is stored in the
            // shared reference and its type in the link.
            view.SetInstance(purse);
            Assert.Equal((100, _goldIcon, true, purse, _gold), (amount.Value, icon.Value, isGold.Value, selected.Object, link.Link));
            var variable = Assert.IsAssignableFrom<Variable<MissionRewardType>>(localized.Variable);
            Assert.Same(_gold, variable.Value);

            // Clearing resets every target, but the localization view keeps the same variable
            // object and only nulls its value.
            view.SetInstance(null);
            Assert.Equal((0, null, false, null, null), (amount.Value, icon.Value, isGold.Value, selected.Object, link.Link));
            Assert.Same(variable, localized.Variable);
            Assert.Null(variable.Value);
        }
    }
}
