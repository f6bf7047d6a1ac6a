/*
 * Sets a bool target to whether the reward's type is one of the listed types.
 */
using System.Collections.Generic;
using Rentetor.Tools;
using Rentetor.Tools.ValueTarget;
using UnityEngine;

namespace Rentetor.ValleLia.Missions.UI
{
    internal class MissionRewardIsTypeView : MissionRewardUiElement
    {
        [SerializeField] private List<MissionRewardType> _types;
        [SerializeField] private BoolTarget _target;

        protected override void SetUp(MissionReward instance)
        {
            var rewardType = instance.Safe()?.RewardType;
            // A missing reward gives a null type, which matches only if the list holds a null
            // entry.
            var isOfSpecificType = _types.Contains(rewardType);
            _target.SafeSetValue(isOfSpecificType);
        }
    }
}
