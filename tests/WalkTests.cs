using System.Collections.Generic;
using System.IO;
using Rentetor.ValleLia.LevelBuilding;
using Rentetor.ValleLia.Pathfinding;
using UnityEngine;
using Xunit;

namespace Rentetor.ValleLia.Missions.Tests
{
    public class WalkTests
    {
        private static MissionPathEntry Entry(string room, string pool, EDirection from = EDirection.None)
            => new MissionPathEntry(room, pool, from, 0, false, -1, default);

        [Fact]
        public void LinearSheetWalksFromItsFirstRoomToItsLast()
        {
            var sheet = Make.Asset<MissionSheet>("Linear").SetField("_direction", EDirection.Right)
                .SetField("_rooms", new List<RoomHandle> { new RoomHandle { Id = "r1" }, new RoomHandle { Id = "r2" }, new RoomHandle { Id = "r3" } });

            var walked = new List<string> { sheet.GetFirstRoomId(out var pool) };
            Assert.Null(pool);
            while (sheet.HasNextRoom(walked[^1], null))
            {
                walked.Add(sheet.NextRoomId(walked[^1], null, EDirection.Up, out var direction, out var nextPool));
                Assert.Equal(EDirection.Right, direction);
                Assert.Null(nextPool);
            }
            Assert.Equal(new[] { "r1", "r2", "r3" }, walked);
            Assert.Null(sheet.NextRoomId("r3", null, EDirection.None, out _, out _));

            var entries = new List<MissionPathEntry> { Entry("r1", null), Entry("r2", null) };
            var withNext = new List<MissionPathEntry>();
            Assert.True(sheet.HasNextRoom(entries, withNext));
            Assert.Equal(new[] { entries[1] }, withNext);
            entries.Add(Entry("r3", null));
            Assert.False(sheet.HasNextRoom(entries, null));

            var ids = new List<string>();
            sheet.SetField("_rooms", new List<RoomHandle> { new RoomHandle { Id = "" }, new RoomHandle { Id = "r9" } }).FillPickedRooms(ids);
            Assert.Equal(new[] { "r9" }, ids);
        }
    }
}
