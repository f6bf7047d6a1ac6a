/*
 * Tests room pools, the pools a sheet lists, and biome mission pools: a pool keeps the room it
 * picked until its picks are reset, an override naming one of its own rooms replaces that pick,
 * and sheets and sheet references pass a reset on to their pools.
 */
using System.Collections.Generic;
using Rentetor.ValleLia.LevelBuilding;
using UnityEngine;
using Xunit;

namespace Rentetor.ValleLia.Missions.Tests
{
    public class PoolTests
    {
        [Fact]
        public void RoomPoolKeepsItsPickAndAnOverrideOfItsOwnRoomWins()
        {
            // The pick is random, but once made the same handle comes back on the next ten calls.
            var pool = Make.Pool("P", "x", "y", "x");
            var picked = pool.GetRandom();
            for (int i = 0; i < 10; i++)
                Assert.Same(picked, pool.GetRandom());

            // An override naming a room the pool lacks is ignored: the pick and Contains stay as
            // before.
            pool.Override = "missing";
            Assert.Same(picked, pool.GetRandom());
            Assert.True(pool.Contains("x"));

            // An override naming a pool room wins in GetRandom and narrows Contains to that room
            // alone.
            pool.Override = "y";
            Assert.Equal("y", pool.GetRandom().Id);
            Assert.True(pool.Contains("y"));
            Assert.False(pool.Contains("x"));

            // An empty override counts as none, and an empty id is never contained.
            pool.Override = "";
            Assert.True(pool.Contains("x"));
            Assert.False(pool.Contains(""));
            // GetHandle returns the stored handle itself, found by id, and null for an unknown id.
            Assert.Same(pool.pool[1], pool.GetHandle("y"));
            Assert.Null(pool.GetHandle("z"));
            // Room ids come out once each: "x", "y", "x" gives "x", "y".
            using (pool.PoolRooms(out var rooms))
                Assert.Equal(new[] { "x", "y" }, rooms);
        }

        [Fact]
        public void SheetListsItsPoolsAndResetsTheirPicks()
        {
            var first = Make.Pool("A", "a1");
            var second = Make.Pool("B", "b1", "a1");
            // The sheet's pool list holds a null and a repeated first pool, which the listings
            // below drop.
            var sheet = Make.Asset<MissionSheet>("Sheet").SetField("_pools", new List<MissionRoomPool> { first, null, second, first });

            var pools = new List<MissionRoomPool> { second };
            // FillPools appends without duplicating: second was already present, so only first is
            // added.
            sheet.FillPools(pools);
            Assert.Equal(new[] { second, first }, pools);
            using (sheet.PoolRoomPools(out var pooled))
                Assert.Equal(new[] { first, second }, pooled);
            // Room ids are merged over all pools without repeats: a1 appears in both pools but is
            // listed once.
            using (sheet.PoolRooms(out var rooms))
                Assert.Equal(new[] { "a1", "b1" }, rooms);

            // Replacing pool[0] leaves the kept pick unchanged; ResetPoolsPicks clears it, so the
            // next draw returns a2, the only handle.
            Assert.Equal("a1", first.GetRandom().Id);
            first.pool[0] = new RoomHandle { Id = "a2" };
            Assert.Equal("a1", first.GetRandom().Id);
            sheet.ResetPoolsPicks();
            Assert.Equal("a2", first.GetRandom().Id);

            var reference = Make.Asset<MissionSheetReference>("Selected");
            // The reference passes the reset on to the sheet it holds.
            reference.SetObject(sheet);
            first.pool[0] = new RoomHandle { Id = "a3" };
            reference.ResetPoolsPicks();
            Assert.Equal("a3", first.GetRandom().Id);

            // Resetting through a reference that holds no sheet does nothing and does not throw.
            reference.SetObject(null);
            reference.ResetPoolsPicks();
        }

        [Fact]
        public void BiomePoolGivesItsMissionsOrItsOverride()
        {
            var biome = Make.Asset<BiomeSheet>("Forest");
            var a = Make.Asset<MissionSheet>("A");
            var b = Make.Asset<MissionSheet>("B");
            var pool = Make.Asset<MissionPool>("ForestMissions");
            // SetUp's list holds a null and a repeat; FillMissions then yields a and b once each.
            pool.SetUp(biome, new List<MissionSheet> { a, null, b, a });

            Assert.Same(biome, pool.Biome);
            var missions = new List<MissionSheet>();
            pool.FillMissions(missions);
            Assert.Equal(new[] { a, b }, missions);
            Assert.True(pool.Contains(b));
            // Calling SetUp again replaces the list, so with b alone GetMission returns b.
            pool.SetUp(biome, new List<MissionSheet> { b });
            Assert.Same(b, pool.GetMission());

            var other = Make.Asset<MissionSheet>("Other");
            Assert.False(pool.Contains(other));
            // An override replaces the pool's missions: FillMissions and GetMission give only it,
            // and Contains(a) turns false.
            pool.SetField("_override", other);
            missions.Clear();
            pool.FillMissions(missions);
            Assert.Equal(new[] { other }, missions);
            Assert.Same(other, pool.GetMission());
            Assert.False(pool.Contains(a));
        }
    }
}
