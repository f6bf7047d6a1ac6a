/*
 * Extension helpers give null-tolerant access to a mission sheet's pools, rooms and rewards. The
 * Pool* methods take a list from PoolableList and return its handle. The out list belongs to that
 * handle and is meant to be used only until the handle is disposed, as the using blocks here do.
 * Reward accessors pick the main or secondary list by category, and go through Safe() so that a
 * null sheet gives null, zero or false.
 */
using System.Collections.Generic;
using Rentetor.Tools;

namespace Rentetor.ValleLia.Missions
{
    public static class MissionSheetExtensions
    {
        /// <summary>
        /// A null reference does nothing; otherwise the picks on the referenced sheet's pools are
        /// reset.
        /// </summary>
        public static void ResetPoolsPicks(this MissionSheetReference sheet)
        {
            if (sheet.IsNotNull())
                sheet.Object.ResetPoolsPicks();
        }

        public static void ResetPoolsPicks(this MissionSheet sheet)
        {
            // The temporary pool list is released when the using block ends, after every pool's
            // pick has been reset.
            using (sheet.PoolRoomPools(out var pools))
            {
                foreach (var pool in pools)
                    pool.ResetPick();
            }
        }

        /// <summary>
        /// For a null sheet the returned handle holds an empty list instead of throwing.
        /// </summary>
        public static PoolableList<MissionRoomPool> PoolRoomPools(this MissionSheet sheet, out List<MissionRoomPool> pools)
        {
            var poolable = PoolableList<MissionRoomPool>.Pool(out pools);
            if (sheet.IsNotNull())
                sheet.FillPools(pools);
            return poolable;
        }

        /// <summary>
        /// The rooms list stays with the returned handle, while the inner pools list is released
        /// before returning. Each pool appends its rooms, and this method does not filter
        /// duplicates across pools.
        /// </summary>
        public static PoolableList<string> PoolRooms(this MissionSheet sheet, out List<string> rooms)
        {
            var pool = PoolableList<string>.Pool(out rooms);
            using (sheet.PoolRoomPools(out var pools))
            {
                foreach (var m in pools)
                    m.FillRooms(rooms);
            }
            return pool;
        }

        /// <summary>
        /// An unknown category gives null, just as a null sheet does.
        /// </summary>
        public static IReadOnlyList<MissionReward> GetRewards(this MissionSheet sheet,
            EMissionRewardCategory category = EMissionRewardCategory.Main)
        {
            return category switch
            {
                EMissionRewardCategory.Main => sheet.Safe()?.Rewards,
                EMissionRewardCategory.Secondary => sheet.Safe()?.SecondaryRewards,
                _ => null
            };
        }

        /// <summary>
        /// Gives 0 for a null sheet or an unknown category.
        /// </summary>
        public static int GetRewardCount(this MissionSheet sheet,
            EMissionRewardCategory category = EMissionRewardCategory.Main)
        {
            return category switch
            {
                EMissionRewardCategory.Main => sheet.Safe()?.Rewards.Count ?? 0,
                EMissionRewardCategory.Secondary => sheet.Safe()?.SecondaryRewards.Count ?? 0,
                _ => 0
            };
        }

        public static bool HasReward(this MissionSheet sheet, MissionReward reward,
            EMissionRewardCategory category = EMissionRewardCategory.Main)
        {
            return category switch
            {
                EMissionRewardCategory.Main => sheet.Safe()?.Rewards?.Contains(reward) == true,
                EMissionRewardCategory.Secondary => sheet.Safe()?.SecondaryRewards?.Contains(reward) == true,
                _ => false
            };
        }

        /// <summary>
        /// The default reward is the first entry of the chosen category's list.
        /// </summary>
        public static MissionReward GetDefaultReward(this MissionSheet sheet,
            EMissionRewardCategory category = EMissionRewardCategory.Main)
        {
            return category switch
            {
                EMissionRewardCategory.Main => sheet.Safe()?.Rewards.SafeGetWithDefault(0),
                EMissionRewardCategory.Secondary => sheet.Safe()?.SecondaryRewards.SafeGetWithDefault(0),
                _ => null
            };
        }

        /// <summary>
        /// Returns false with a null reward when the list is null or empty. Otherwise the first
        /// reward whose RewardType equals the requested one wins.
        /// </summary>
        public static bool TryGetRewardOfType(this MissionSheet sheet, MissionRewardType rewardType,
            out MissionReward reward, EMissionRewardCategory category = EMissionRewardCategory.Main)
        {
            var rewards = sheet.GetRewards(category);
            reward = null;
            if (rewards.IsNullOrEmpty())
                return false;

            foreach (var r in rewards)
                if (r.RewardType == rewardType)
                {
                    reward = r;
                    return true;
                }
            return false;
        }

        /// <summary>
        /// An empty id falls back to the default reward and succeeds only if one exists. Otherwise
        /// rewards are matched by exact equality of RewardType.UniqueId.
        /// </summary>
        public static bool TryGetRewardOfType(this MissionSheet sheet, string rewardTypeId,
            out MissionReward reward, EMissionRewardCategory category = EMissionRewardCategory.Main)
        {
            if (rewardTypeId.IsNullOrEmpty())
            {
                reward =  sheet.GetDefaultReward(category);
                return reward.IsNotNull();
            }

            var rewards = sheet.GetRewards(category);
            reward = null;
            if (rewards.IsNullOrEmpty())
                return false;

            foreach (var r in rewards)
                if (r.RewardType.UniqueId == rewardTypeId)
                {
                    reward = r;
                    return true;
                }
            return false;
        }

        /// <summary>
        /// Ids are added in list order, leaving out null and repeated ids.
        /// </summary>
        public static PoolableList<string> PoolIds(this List<MissionSheet> missions, out List<string> ids)
        {
            var pooled = PoolableList<string>.Pool(out ids);
            foreach (var m in missions)
                ids.AddNotNullNoDuplicate(m.UniqueId);
            return pooled;
        }
    }
}
