/*
 * Tests how a sheet finds its rewards by category, by reward type or by type id, how a reward type
 * takes its id and display name from its keyword, and how a pair of picked rewards resolves
 * against a sheet.
 */
using System.Collections.Generic;
using Rentetor.Tools.ContextualizedText;
using UnityEngine;
using UnityEngine.AddressableAssets;
using Xunit;

namespace Rentetor.ValleLia.Missions.Tests
{
    public class RewardTests
    {
        /// <summary>
        /// The keyword is an asset named by the id, and its display name is the id in upper case.
        /// </summary>
        internal static MissionRewardType Type(string id, string icon)
            => Make.Asset<MissionRewardType>(id + ".rewardType")
                .SetField("_keyword", Make.Asset<KeywordAsset>(id).SetField("_displayName", id.ToUpperInvariant()))
                .SetField("_iconRef", new AssetReferenceAtlasedSprite(icon));

        /// <summary>
        /// Leaving icon empty gives a reward with no icon key of its own.
        /// </summary>
        internal static MissionReward Reward(MissionRewardType type, int amount, string icon = "")
            => Make.Asset<MissionReward>("Reward").SetField("_rewardType", type).SetField("_rewardAmount", amount)
                .SetField("_iconRef", new AssetReferenceAtlasedSprite(icon));

        [Fact]
        public void SheetFindsItsRewardsByCategoryAndType()
        {
            var gold = Type("gold", "icons/gold");
            var gem = Type("gem", "icons/gem");
            var purse = Reward(gold, 100);
            var ruby = Reward(gem, 2, "icons/ruby");
            var sheet = Make.Asset<MissionSheet>("Sheet")
                .SetField("_rewards", new List<MissionReward> { purse, ruby })
                .SetField("_secondaryRewards", new List<MissionReward> { ruby });

            // Without a category, GetRewards returns the main rewards.
            Assert.Equal(new[] { purse, ruby }, sheet.GetRewards());
            // Ruby sits in both lists, but the secondary list holds only it, so the count is 1.
            Assert.Equal(1, sheet.GetRewardCount(EMissionRewardCategory.Secondary));
            Assert.True(sheet.HasReward(ruby, EMissionRewardCategory.Secondary));
            Assert.False(sheet.HasReward(purse, EMissionRewardCategory.Secondary));
            Assert.Same(ruby, sheet.GetDefaultReward(EMissionRewardCategory.Secondary));
            Assert.True(sheet.TryGetRewardOfType(gem, out var found));
            Assert.Same(ruby, found);
            // Gold is absent from the secondary rewards, so a secondary lookup of it fails.
            Assert.False(sheet.TryGetRewardOfType(gold, out _, EMissionRewardCategory.Secondary));
            Assert.True(sheet.TryGetRewardOfType("gem", out found));
            Assert.Same(ruby, found);
            // An empty id matches the first main reward.
            Assert.True(sheet.TryGetRewardOfType("", out found));
            Assert.Same(purse, found);
            Assert.False(sheet.TryGetRewardOfType("coal", out _));
            // GetRewardCount can be called on a null sheet and gives 0.
            Assert.Equal(0, ((MissionSheet)null).GetRewardCount());

            // Purse has no icon key of its own and shows its type's icon; ruby's own key wins over
            // gem's.
            Assert.Equal("icons/gold", purse.IconRef.RuntimeKey);
            Assert.Equal("icons/ruby", ruby.IconRef.RuntimeKey);
            // The text is the amount, then the type's id, not its upper-case display name.
            Assert.Equal("100 gold", purse.ToString());
            Assert.Equal(("gem", "GEM"), (gem.UniqueId, gem.DisplayName));
            // A reward type with no keyword has a null id.
            Assert.Null(Make.Asset<MissionRewardType>("None").UniqueId);

            // The pair holds a main and a secondary pick; by default the main pick is returned.
            var picked = new SMissionRewardsData(ruby, ruby);
            Assert.True(picked.TryGetReward(sheet, out found));
            Assert.Same(ruby, found);
            // A null secondary pick falls back to the sheet's default secondary reward, here ruby.
            Assert.True(new SMissionRewardsData(purse, null).TryGetReward(sheet, out found, EMissionRewardCategory.Secondary));
            Assert.Same(ruby, found);
        }
    }
}
