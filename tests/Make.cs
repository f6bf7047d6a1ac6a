using System.Collections.Generic;
using System.Linq;
using Rentetor.ValleLia.LevelBuilding;
using Rentetor.ValleLia.Missions;
using Rentetor.ValleLia.Pathfinding;
using UnityEngine;
using Xunit;

// Unity runs its scripts on one thread, and the stand-in's catalog and console are shared.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Rentetor.ValleLia.Missions.Tests
{
    /// <summary>
    /// Builds in code the assets a designer would make.
    /// </summary>
    internal static class Make
    {
        public static T Asset<T>(string name) where T : ScriptableObject
        {
            var asset = ScriptableObject.CreateInstance<T>();
            asset.name = name;
            return asset;
        }

        public static MissionRoomPool Pool(string name, params string[] rooms)
        {
            var pool = Asset<MissionRoomPool>(name);
            pool.poolName = name;
            pool.pool.AddRange(rooms.Select(id => new RoomHandle { Id = id }));
            return pool;
        }

        /// <summary>
        /// One row of cells: B, A, C, then an empty cell; A leads Left to B and Right to C.
        /// </summary>
        public static MissionSheet PathSheet(out MissionRoomPool a, out MissionRoomPool b, out MissionRoomPool c)
        {
            a = Pool("A", "a1");
            b = Pool("B", "b1");
            c = Pool("C", "c1");
            var cells = new[] { b, a, c, null };
            var grid = new MissionPaths.EPatronEntry[4, 1];
            for (int x = 0; x < 4; x++)
                grid[x, 0] = new MissionPaths.EPatronEntry { entry = cells[x] };
            var paths = Asset<MissionPaths>("Paths")
                .SetField("_patron", new MissionPaths.EPatronEntryMatrix(grid))
                .SetField("_transitions", new List<MissionPaths.Transition>
                {
                    new MissionPaths.Transition(new Vector2Int(1, 0), new Vector2Int(0, 0), EDirection.Left),
                    new MissionPaths.Transition(new Vector2Int(1, 0), new Vector2Int(2, 0), EDirection.Right),
                });
            return Asset<MissionSheet>("Path").SetField("_paths", paths);
        }
    }
}
