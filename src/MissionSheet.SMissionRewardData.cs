/*
 * Stores a mission's main and secondary rewards as the unique ids of their reward types, and
 * resolves them back through the mission sheet by category.
 */
using Rentetor.ValleLia.Missions;
using System;
using UnityEngine;

namespace Rentetor.ValleLia.Missions
{
    [Serializable]
    public struct SMissionRewardsData
    {
        [SerializeField] private string _main;
        [SerializeField] private string _secondary;

        public SMissionRewardsData(MissionReward main, MissionReward secondary)
        {
            // A missing reward or reward type leaves the stored id null.
            _main = main.Safe()?.RewardType.Safe()?.UniqueId;
            _secondary = secondary.Safe()?.RewardType.Safe()?.UniqueId;
        }

        public bool TryGetReward(MissionSheet missionSheet, out MissionReward reward, EMissionRewardCategory category = EMissionRewardCategory.Main)
        {
            // Any category other than Main reads the secondary id.
            string type = category == EMissionRewardCategory.Main ? _main : _secondary;
            return missionSheet.TryGetRewardOfType(type, out reward, category);
        }
    }
}
