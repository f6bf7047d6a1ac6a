// The start: does Unity's part and a designer's (the assets are built in code), shows each mission sheet on a
// MissionSheetUi through its MissionSheetReference, prints what every view shows, then walks the sheet.
using System;
using System.Collections.Generic;
using System.Linq;
using Rentetor.Tools;
using Rentetor.Tools.ContextualizedText;
using Rentetor.Tools.GUI.Popups;
using Rentetor.Tools.Localization;
using Rentetor.Tools.ValueTarget;
using Rentetor.ValleLia.Characteristics;
using Rentetor.ValleLia.LevelBuilding;
using Rentetor.ValleLia.Missions;
using Rentetor.ValleLia.Missions.UI;
using Rentetor.ValleLia.Pathfinding;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.Localization.SmartFormat.PersistentVariables;
using UnityEngine.UI;

internal static class Program
{
    /// <summary>
    /// Every asset here is made this way, and its name matters: Characteristic.ToString cuts the
    /// name at the first '.', so "Enemies.characteristic" prints as "Enemies".
    /// </summary>
    private static T Asset<T>(string name) where T : ScriptableObject
    {
        var asset = ScriptableObject.CreateInstance<T>();
        asset.name = name;
        return asset;
    }

    /// <summary>
    /// The pool's poolName repeats the asset name, and its rooms are one RoomHandle per id in the
    /// given order, so Pool("Hall", "Hall1", "Hall2") holds two rooms.
    /// </summary>
    private static MissionRoomPool Pool(string name, params string[] rooms)
    {
        var pool = Asset<MissionRoomPool>(name);
        pool.poolName = name;
        pool.pool.AddRange(rooms.Select(id => new RoomHandle { Id = id }));
        return pool;
    }

    /// <summary>
    /// Builds the objective's type, with its format and enemies as its one variable, and its Stats.
    /// In those Stats, turns gets turnLimit and enemies is 4 for every objective, so Defeat has 5
    /// turns and Rescue has 3. Stats.Get gives 0 for any other characteristic.
    /// </summary>
    private static MissionObjective Objective(string name, string format, Characteristic turns, Characteristic enemies, int turnLimit)
    {
        var type = Asset<MissionObjectiveType>(name + ".type").SetField("_format", format)
            .SetField("_variables", new List<Characteristic> { enemies });
        var stats = Asset<Stats>(name + ".stats").SetField("_values", new List<Stats.Entry>
        {
            new Stats.Entry { characteristic = turns, value = turnLimit },
            new Stats.Entry { characteristic = enemies, value = 4 },
        });
        return Asset<MissionObjective>(name + ".objective").SetField("_objectiveType", type).SetField("_stats", stats);
    }

    private static void Main()
    {
        // Their names before the '.' are Turns and Enemies, and "[Enemies]" in the Defeat format
        // below is written with the second.
        var turns = Asset<Characteristic>("Turns.characteristic");
        var enemies = Asset<Characteristic>("Enemies.characteristic");
        var defeat = Objective("Defeat", "Defeat [Enemies] enemies in [TURNCOUNT] turns", turns, enemies, 5);
        var rescue = Objective("Rescue", "Rescue the scout within [TURNCOUNT] turns", turns, enemies, 3);

        // The sprite is registered under "icons/gold", the same key the reward type's icon
        // reference below is built with.
        Addressables.Catalog["icons/gold"] = new Sprite { name = "GoldIcon" };
        var gold = Asset<MissionRewardType>("Gold.rewardType")
            .SetField("_keyword", Asset<KeywordAsset>("gold").SetField("_displayName", "Gold"))
            .SetField("_iconRef", new AssetReferenceAtlasedSprite("icons/gold"));
        // Both rewards share the gold type: 100 for the main objectives and 25 for the secondary
        // ones.
        var purse = Asset<MissionReward>("Purse.reward").SetField("_rewardType", gold).SetField("_rewardAmount", 100);
        var tip = Asset<MissionReward>("Tip.reward").SetField("_rewardType", gold).SetField("_rewardAmount", 25);

        // A sheet with a plain list of rooms and no paths, plus one secondary objective and
        // reward. The castle below is the other kind: it has paths, no secondary objective, and is
        // a boss mission.
        var linear = Asset<MissionSheet>("Ambush.mission").SetField("_direction", EDirection.Right)
            .SetField("_rooms", new List<RoomHandle> { new RoomHandle { Id = "Road" }, new RoomHandle { Id = "Bridge" }, new RoomHandle { Id = "Camp" } })
            .SetField("_objectives", new List<MissionObjective> { defeat }).SetField("_rewards", new List<MissionReward> { purse })
            .SetField("_secondaryObjectives", new List<MissionObjective> { rescue }).SetField("_secondaryRewards", new List<MissionReward> { tip });

        // A 2x2 grid: Gate leads Right to Hall, Hall leads Down to Throne; the fourth cell is empty.
        var grid = new MissionPaths.EPatronEntry[2, 2];
        // The first index is x and the second is y, as the transitions show: (0, 0) to (1, 0) is
        // Right, and (1, 0) to (1, 1) is Down.
        grid[0, 0] = new MissionPaths.EPatronEntry { entry = Pool("Gate", "Gate1") };
        grid[1, 0] = new MissionPaths.EPatronEntry { entry = Pool("Hall", "Hall1", "Hall2") };
        grid[1, 1] = new MissionPaths.EPatronEntry { entry = Pool("Throne", "Throne1") };
        // The empty cell still gets an entry object, with its pool left null.
        grid[0, 1] = new MissionPaths.EPatronEntry();
        var paths = Asset<MissionPaths>("Castle.paths").SetField("_patron", new MissionPaths.EPatronEntryMatrix(grid))
            .SetField("_transitions", new List<MissionPaths.Transition>
            {
                new MissionPaths.Transition(new Vector2Int(0, 0), new Vector2Int(1, 0), EDirection.Right),
                new MissionPaths.Transition(new Vector2Int(1, 0), new Vector2Int(1, 1), EDirection.Down),
            });
        var castle = Asset<MissionSheet>("Castle.mission").SetField("_paths", paths).SetField("_isBossMission", true)
            .SetField("_objectives", new List<MissionObjective> { defeat }).SetField("_rewards", new List<MissionReward> { purse });

        // The UI, set up on an inactive GameObject as a scene would hold it, then activated.
        var ui = new GameObject("MissionSheetUi");
        ui.SetActive(false);
        // This is the one reference the loop below changes; SetObject stores the sheet and raises
        // OnChanged.
        var reference = Asset<MissionSheetReference>("SelectedMission.reference");
        // These are the targets the views write into, and the loop reads them back. Each is added
        // once per role, so the three RentetorTexts, three SpriteTargets and four BoolTargets stay
        // distinct.
        var mainText = ui.AddComponent<RentetorText>();
        var mainIcon = ui.AddComponent<SpriteTarget>();
        var secondaryText = ui.AddComponent<RentetorText>();
        var secondaryIcon = ui.AddComponent<SpriteTarget>();
        var hasSecondary = ui.AddComponent<BoolTarget>();
        var isBoss = ui.AddComponent<BoolTarget>();
        var isListed = ui.AddComponent<BoolTarget>();
        var preview = ui.AddComponent<TextureTarget>();
        var nameText = ui.AddComponent<RentetorText>();
        var amount = ui.AddComponent<IntTarget>();
        var rewardIcon = ui.AddComponent<SpriteTarget>();
        var isGold = ui.AddComponent<BoolTarget>();
        var link = ui.AddComponent<LinkTrigger>();
        var variable = ui.AddComponent<LocalizeStringVariable>();
        // Written by the MissionRewardSetReferenceView in the reward view and printed as the
        // selected reward.
        var selectedReward = Asset<MissionRewardReference>("SelectedReward.reference");
        // Only the main objectives view is given this reward view; the secondary view has none.
        var rewardView = ui.AddComponent<MissionRewardUiView>().SetField("_elements", new List<MissionRewardUiElement>
        {
            ui.AddComponent<MissionRewardAmountView>().SetField("_target", amount),
            ui.AddComponent<MissionRewardIconElement>().SetField("_target", rewardIcon),
            ui.AddComponent<MissionRewardIsTypeView>().SetField("_target", isGold).SetField("_types", new List<MissionRewardType> { gold }),
            ui.AddComponent<MissionRewardSetReferenceView>().SetField("_reference", selectedReward),
            ui.AddComponent<MissionRewardTypeLinkElement>().SetField("_link", link),
            ui.AddComponent<MissionRewardTypeLocalizationVariableView>().SetField("_variable", variable),
        });
        // Both objective views share this formatter, whose text is objective.Format called with
        // the objective's value of turns.
        var formatter = Asset<MissionObjectiveTurnsFormatter>("Turns.formatter").SetField("_turnsCount", turns);
        // Only the castle sheet has a preview entry, so TextureTable.TryGetValue finds no entry
        // for the linear one.
        var previews = Asset<MissionBossPreviewTextureTable>("BossPreviews.table").SetField("_entries", new List<MissionBossPreviewTextureTable.Entry>
        {
            new MissionBossPreviewTextureTable.Entry { key = castle, texture = new Texture { name = "CastleBossPreview" } },
        });
        ui.AddComponent<MissionSheetUi>().SetField("_reference", reference).SetField("_elements", new List<MissionSheetUiElement>
        {
            ui.AddComponent<MissionMainObjectivesView>().SetField("_text", mainText).SetField("_iconTarget", mainIcon)
                .SetField("_reward", rewardView).SetField("_formatter", formatter),
            ui.AddComponent<MissionSecondaryObjectivesView>().SetField("_text", secondaryText).SetField("_iconTarget", secondaryIcon)
                .SetField("_hasObjective", hasSecondary).SetField("_formatter", formatter),
            ui.AddComponent<MissionBossPreviewTexture>().SetField("_table", previews).SetField("_texture", preview),
            ui.AddComponent<MissionIsBoss>().SetField("_isBoss", isBoss),
            ui.AddComponent<MissionIsSheet>().SetField("_isInList", isListed).SetField("_validMissions", new List<MissionSheet> { linear }),
            ui.AddComponent<MissionNameView>().SetField("_text", nameText),
        });
        ui.SetActive(true);

        // null comes last to show the views with nothing selected. The ?. and ?? in the prints
        // keep a missing sheet, sprite or texture from throwing.
        foreach (var sheet in new[] { linear, castle, null })
        {
            // SetObject raises the reference's OnChanged event; the lines below read whatever the
            // views wrote in response.
            reference.SetObject(sheet);
            Console.WriteLine($"Selected: {sheet?.DisplayName ?? "none"}");
            Console.WriteLine($"  name: {nameText.Text} | main: {mainText.Text} | icon: {mainIcon.Value?.name}");
            Console.WriteLine($"  secondary: {hasSecondary.Value} {secondaryText.Text} | icon: {secondaryIcon.Value?.name}");
            Console.WriteLine($"  boss: {isBoss.Value} | listed: {isListed.Value} | preview: {preview.Value?.name}");
            // The as cast gives null, and so an empty field, when the variable is not a
            // Variable<MissionRewardType>.
            Console.WriteLine($"  reward: {selectedReward.Object} | amount: {amount.Value} | icon: {rewardIcon.Value?.name} | gold: {isGold.Value}"
                + $" | link: {link.Link?.DisplayName} | variable: {(variable.Variable as Variable<MissionRewardType>)?.Value}");
            // A UnityEngine.Object converts to false when null, so the null pass walks nothing.
            if (sheet) Walk(sheet);
        }

        UnityEngine.Object.Destroy(ui);
        // HandlesInUse is read after Destroy, so it reports the Addressables handles still held
        // once the UI is gone.
        Console.WriteLine($"Addressables handles in use after the UI is destroyed: {Addressables.HandlesInUse}");
    }

    /// <summary>
    /// From the first room to the last, taking the first direction still open on a path sheet.
    /// </summary>
    private static void Walk(MissionSheet sheet)
    {
        // The walk starts from the sheet's first room and its pool, entered from no direction
        // (None).
        var room = sheet.GetFirstRoomId(out var pool);
        var direction = EDirection.None;
        var directions = new List<EDirection>();
        while (room != null)
        {
            var entry = new MissionPathEntry(room, pool, direction, 0, false, -1, default);
            Console.WriteLine($"  room: {entry}");
            // The list is reused for every room, so it is emptied before each fill.
            directions.Clear();
            sheet.FillRemainingTransitionDirections(entry, directions);
            // On a sheet with paths, having no remaining direction ends the walk. The linear sheet
            // has no Paths, so there the loop ends when NextRoomId returns null. With Main's
            // transitions the castle goes from Gate, Right to Hall, then Down to Throne.
            if (sheet.Paths && directions.Count == 0) break;
            // FirstOrDefault gives None, the enum's zero value, when no direction is left.
            // NextRoomId also hands back the direction taken and the next pool for the following
            // pass.
            room = sheet.NextRoomId(room, pool, directions.FirstOrDefault(), out direction, out pool);
        }
    }
}
