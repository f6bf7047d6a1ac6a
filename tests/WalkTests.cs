/*
 * Tests how mission sheets walk their rooms. A linear sheet steps through its room list in one
 * fixed direction, while the sheet from Make.PathSheet follows transitions chosen by direction and
 * pool. The tests also cover which recorded path entries still have a next room, which rooms count
 * as picked, the logged rules for None or unmatched directions, and how an entry stores and prints
 * its transitions.
 */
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
        /// <summary>
        /// The remaining constructor arguments are fixed, since these tests only vary room, pool
        /// and entry direction.
        /// </summary>
        private static MissionPathEntry Entry(string room, string pool, EDirection from = EDirection.None)
            => new MissionPathEntry(room, pool, from, 0, false, -1, default);

        [Fact]
        public void LinearSheetWalksFromItsFirstRoomToItsLast()
        {
            var sheet = Make.Asset<MissionSheet>("Linear").SetField("_direction", EDirection.Right)
                .SetField("_rooms", new List<RoomHandle> { new RoomHandle { Id = "r1" }, new RoomHandle { Id = "r2" }, new RoomHandle { Id = "r3" } });

            // A linear sheet starts at its first room with no pool. Each step reports the sheet's
            // own Right direction, even though Up is requested.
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

            // With r1 and r2 recorded, only the r2 entry is collected. Once r3 is recorded, no
            // entry has a next room.
            var entries = new List<MissionPathEntry> { Entry("r1", null), Entry("r2", null) };
            var withNext = new List<MissionPathEntry>();
            Assert.True(sheet.HasNextRoom(entries, withNext));
            Assert.Equal(new[] { entries[1] }, withNext);
            entries.Add(Entry("r3", null));
            Assert.False(sheet.HasNextRoom(entries, null));

            var ids = new List<string>();
            // The room with an empty Id is left out of the picked rooms, so only r9 is listed.
            sheet.SetField("_rooms", new List<RoomHandle> { new RoomHandle { Id = "" }, new RoomHandle { Id = "r9" } }).FillPickedRooms(ids);
            Assert.Equal(new[] { "r9" }, ids);
        }

        [Fact]
        public void PathSheetFollowsTheTransitionsOfTheRequestedDirection()
        {
            var sheet = Make.PathSheet(out _, out _, out _);

            // a1 in pool A branches Right to c1 in pool C and Left to b1 in pool B, and each step
            // returns the next room's pool with its id.
            Assert.Equal("a1", sheet.GetFirstRoomId(out var pool));
            Assert.Equal("A", pool);
            Assert.Equal("c1", sheet.NextRoomId("a1", "A", EDirection.Right, out var direction, out var next));
            Assert.Equal((EDirection.Right, "C"), (direction, next));
            Assert.Equal("b1", sheet.NextRoomId("a1", "A", EDirection.Left, out direction, out next));
            Assert.Equal((EDirection.Left, "B"), (direction, next));

            // a1 has taken its Left transition and c1 was entered from the Right. a1 is still
            // collected, and Right is its one direction not yet taken.
            var entry = Entry("a1", "A");
            entry.AddTransition(EDirection.Left, "B");
            var entries = new List<MissionPathEntry> { entry, Entry("c1", "C", EDirection.Right) };
            var withNext = new List<MissionPathEntry>();
            Assert.True(sheet.HasNextRoom(entries, withNext));
            Assert.Equal(new[] { entry }, withNext);
            var directions = new List<EDirection>();
            sheet.FillRemainingTransitionDirections(entry, directions);
            Assert.Equal(new[] { EDirection.Right }, directions);

            var ids = new List<string>();
            // Once every room is forced to count as picked, they are listed as b1, a1, c1.
            sheet.ForcePickAllRooms();
            sheet.FillPickedRooms(ids);
            Assert.Equal(new[] { "b1", "a1", "c1" }, ids);
        }

        [Fact]
        public void PathRulesForNoneAndMissingDirections()
        {
            var sheet = Make.PathSheet(out _, out _, out _);
            var errors = new StringWriter();
            var console = System.Console.Error;
            // The path messages are read from Console.Error, so it is swapped for a StringWriter
            // here and restored in finally even if an assertion throws.
            System.Console.SetError(errors);
            try
            {
                // None with two transitions takes the first one and logs it.
                Assert.Equal("b1", sheet.NextRoomId("a1", "A", EDirection.None, out var direction, out var next));
                Assert.Equal((EDirection.Left, "B"), (direction, next));
                Assert.Contains("2 transition(s)", errors.ToString());

                // None with no transition logs, and ends the path.
                Assert.Null(sheet.NextRoomId("c1", "C", EDirection.None, out direction, out next));
                Assert.Contains("0 transition(s)", errors.ToString());
            }
            finally
            {
                System.Console.SetError(console);
            }

            // a1 has no Up transition, so the path ends and both outputs come back as None and
            // null.
            Assert.Null(sheet.NextRoomId("a1", "A", EDirection.Up, out var up, out var upPool));
            Assert.Equal((EDirection.None, null), (up, upPool));
        }

        [Fact]
        public void PathEntryKeepsOneTransitionPerDirection()
        {
            var entry = Entry("a1", "A", EDirection.Up);
            Assert.Equal("a1 | pool: A | from: Up ", entry.ToString());

            // A second transition in the same direction replaces the first, so only C is kept.
            entry.AddTransition(EDirection.Right, "B");
            entry.AddTransition(EDirection.Right, "C");
            Assert.True(entry.HasTransition(EDirection.Right));
            Assert.True(entry.HasTransition("C"));
            Assert.False(entry.HasTransition("B"));
            Assert.Equal("a1 | pool: A | from: Up | transitions: [Right, C]", entry.ToString());

            // Once the transition is removed and the entry flagged, the text drops its transitions
            // part and gains a (removed) prefix.
            entry.RemoveTransition(EDirection.Right);
            entry.removed = true;
            Assert.False(entry.HasTransition(EDirection.Right));
            Assert.Equal("(removed) a1 | pool: A | from: Up ", entry.ToString());
        }
    }
}
