/*
 * A mission is a ScriptableObject asset that holds its room sequence, room pools, optional path
 * graph, objectives, rewards and enemy reinforcement settings. Room navigation delegates to the
 * MissionPaths object when one is assigned. Otherwise it falls back to walking the serialized room
 * list in index order with one fixed direction. Objective and reward queries scan the main list
 * first and then the secondary list. Reinforcements come from the first room profile that matches
 * the seed's completion count, or else from the sheet default.
 */
using Rentetor.ValleLia.LevelBuilding;
using Rentetor.ValleLia.Pathfinding;
using Rentetor.Tools;
using Rentetor.Tools.GUI;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Rentetor.ValleLia.Missions
{
    [CreateAssetMenu(fileName = "MissionSheet", menuName = "ValleLia/Missions/MissionSheet")]
    public class MissionSheet : RentetorScriptableObject, IUpdateable, IUpdateable<System.Action>
    {
        /// <summary>
        /// Direction reported for every step of the linear fallback, whatever direction the caller
        /// asks for.
        /// </summary>
        [SerializeField]
        private EDirection _direction;

        [SerializeField]
        private List<RoomHandle> _rooms;

        [SerializeField, Header("Pools")]
        private List<MissionRoomPool> _pools;

        /// <summary>
        /// When this is assigned, every room navigation method delegates to it and the room list is
        /// not consulted.
        /// </summary>
        [SerializeField, Header("Paths")]
        private MissionPaths _paths;

        [SerializeField]
        private BiomeSheet _biome;

        [SerializeField]
        private bool _oneExitPerRoom = false;

        [SerializeField]
        private bool _isBossMission = false;
        [SerializeField]
        private bool _isMiniBossMission = false;

        [SerializeField, Header("Main Objectives")]
        private List<MissionObjective> _objectives;

        [SerializeField]
        private List<MissionReward> _rewards;

        [SerializeField, Header("Secondary Objectives")]
        private List<MissionObjective> _secondaryObjectives;

        [SerializeField]
        private List<MissionReward> _secondaryRewards;

        [SerializeField]
        private EnemyReinforcementsConfig _reinforcements;

        /// <summary>
        /// Checked in list order before the sheet-level _reinforcements default.
        /// </summary>
        [SerializeField]
        private List<RoomProfileConfig> _roomProfiles;

        /// <summary>
        /// Creates an empty list with capacity 10 when the serialized field is null, so Count and
        /// the fallback loops never see null; Pools below does the same.
        /// </summary>
        private List<RoomHandle> Rooms => _rooms ?? (_rooms = new(10));
        private List<MissionRoomPool> Pools => _pools ?? (_pools = new(10));
        public EDirection Direction => _direction;
        public int Count => Rooms.Count;
        public BiomeSheet Biome => _biome;
        public List<MissionObjective> Objectives => _objectives;
        public List<MissionObjective> SecondaryObjectives => _secondaryObjectives;
        /// <summary>
        /// Only main objectives count here, while ObjectivesCount adds main and secondary together.
        /// </summary>
        public bool HasObjective => !Objectives.IsNullOrEmpty();
        public int ObjectivesCount => Objectives.SafeCount() + SecondaryObjectives.SafeCount();
        public bool IsBossMission => _isBossMission;
        public bool IsMiniBossMission => _isMiniBossMission;
        public bool OneExitPerRoom => _oneExitPerRoom;
        /// <summary>
        /// The id is the asset name, so renaming the asset changes the key that
        /// MissionsTable.GetSheet and PoolIds match on.
        /// </summary>
        public string UniqueId => name;
        public string DisplayName => ToString();
        public MissionPaths Paths => _paths;
        internal List<MissionReward> Rewards => _rewards;
        internal List<MissionReward> SecondaryRewards => _secondaryRewards;

        public void ForcePickAllRooms()
        {
            if (_paths.IsNull())
                return;
            _paths.ForcePickAllRooms();
        }

        /// <summary>
        /// Appends to ids without clearing it; in the fallback, room ids are added in list order
        /// and null or empty ids are skipped.
        /// </summary>
        public void FillPickedRooms(List<string> ids)
        {
            if (_paths.IsNotNull())
            {
                _paths.FillPickedRooms(ids);
                return;
            }

            foreach (var room in Rooms)
            {
                var id = room.Id;
                if (!id.IsNullOrEmpty())
                    ids.Add(id);
            }
        }

        public void FillRemainingTransitionDirections(MissionPathEntry pathEntry, List<EDirection> directions)
        {
            _paths?.FillRemainingTransitionDirections(pathEntry, directions);
        }

        /// <summary>
        /// Without paths, poolId is null and the id comes from the room at index 0, with the
        /// null-conditional covering a missing room.
        /// </summary>
        public string GetFirstRoomId(out string poolId)
        {
            if (_paths == null)
            {
                poolId = null;
                return Rooms.SafeGet(0)?.Id;
            }

            return _paths.FirstId(out poolId);
        }

        /// <summary>
        /// True when NextRoomId, called with no requested direction, yields a non-empty id.
        /// </summary>
        public bool HasNextRoom(string latestRoomId, string latestPoolId)
            => !NextRoomId(latestRoomId, latestPoolId, EDirection.Unspecified, out _, out _).IsNullOrEmpty();

        /// <summary>
        /// Without paths, progress is linear: with 3 rooms and 2 entries, hasNext is true and the
        /// last entry is reported. The Count &gt; 0 guard keeps Last() off an empty list. With
        /// paths, each entry that still has transitions is reported. entriesWithNextRoom may be
        /// null.
        /// </summary>
        public bool HasNextRoom(List<MissionPathEntry> entries, List<MissionPathEntry> entriesWithNextRoom)
        {
            if (_paths == null)
            {
                var hasNext = entries.Count != Rooms.Count;
                if (hasNext && entries.Count > 0)
                    entriesWithNextRoom?.Add(entries.Last());
                return hasNext;
            }

            bool hasAtLeastOneNextRoom = false;
            foreach (var entry in entries)
                if (_paths.HasRemainingTransitions(entry))
                {
                    hasAtLeastOneNextRoom = true;
                    entriesWithNextRoom?.Add(entry);
                }
            return hasAtLeastOneNextRoom;
        }

        /// <summary>
        /// The fallback ignores latestPoolId and requestedDirection and returns the room after the
        /// first room whose id matches. With rooms [A,B,C], B gives C. C asks for index 3, and the
        /// null-conditional gives null when no room comes back. An unknown id also gives null.
        /// </summary>
        public string NextRoomId(string latestRoomId, string latestPoolId, EDirection requestedDirection,
            out EDirection nextDirection, out string nextPool)
        {
            if (_paths == null)
            {
                nextDirection = _direction;
                nextPool = null;
                for (int i = 0, count = Rooms.Count; i < count; i++)
                    if (Rooms[i].Id == latestRoomId)
                        return Rooms.SafeGetWithDefault(i + 1)?.Id;
                return null;
            }

            return _paths.NextId(latestRoomId, latestPoolId, requestedDirection, out nextDirection, out nextPool);
        }

        /// <summary>
        /// Scans main rewards before secondary rewards, and the first match by type wins.
        /// </summary>
        [System.Obsolete("Use TryGetRewardOfType instead.")]
        private bool TryGetRewardOfType(MissionRewardType rewardType, out MissionReward reward)
        {
            foreach (var r in Rewards)
                if (r.RewardType == rewardType)
                {
                    reward = r;
                    return true;
                }

            foreach (var r in SecondaryRewards)
                if (r.RewardType == rewardType)
                {
                    reward = r;
                    return true;
                }

            reward = null;
            return false;
        }

        /// <summary>
        /// Example: if the first non-null profile's MatchCompletionCount accepts
        /// seeds.completionCount, its config is returned even when it is null, and the default is
        /// not tried.
        /// </summary>
        public EnemyReinforcementsConfig GetReinforcementsConfig(RoomSeedsConfig seeds)
        {
            foreach (var profile in _roomProfiles)
                if (profile.IsNotNull() && profile.MatchCompletionCount(seeds.completionCount))
                    return profile.ReinforcementsConfig;
            return _reinforcements;
        }

        /// <summary>
        /// False when the resolved config is null, whether it came from a profile or from the
        /// default.
        /// </summary>
        public bool TryGetReinforcementsConfig(RoomSeedsConfig seeds, out EnemyReinforcementsConfig config)
        {
            config = GetReinforcementsConfig(seeds);
            return config != null;
        }

        /// <summary>
        /// Appends this sheet's pools to the caller's list, leaving out nulls and pools that are
        /// already present.
        /// </summary>
        public void FillPools(List<MissionRoomPool> pools)
        {
            pools.AddRangeNotNullNoDuplicate(Pools);
        }

        /// <summary>
        /// Null objective entries are skipped, and main objectives are checked before secondary
        /// ones.
        /// </summary>
        public bool HasObjectiveOfType(MissionObjectiveType missionObjective)
        {
            foreach (var objective in _objectives)
                if (objective != null && objective.ObjectiveType == missionObjective)
                    return true;
            foreach (var objective in _secondaryObjectives)
                if (objective != null && objective.ObjectiveType == missionObjective)
                    return true;
            return false;
        }

        /// <summary>
        /// Every requested type must be present, so an empty request list returns true.
        /// </summary>
        public bool HasObjectivesOfType(List<MissionObjectiveType> missionObjectives)
        {
            foreach (var objective in missionObjectives)
                if (!HasObjectiveOfType(objective))
                    return false;
            return true;
        }

        /// <summary>
        /// Keeps the text before the first '.', so an asset named "Forest.Intro" displays as
        /// "Forest", and a name without a dot is returned whole.
        /// </summary>
        public override string ToString() => name.Split('.')[0];
        public void RegisterUpdateCallback(System.Action callback, bool toggle) { }
    }
}
