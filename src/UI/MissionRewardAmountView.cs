/*
 * Writes a reward's amount into an integer target, using 0 when no reward is given.
 */
using Rentetor.Tools;
using Rentetor.Tools.ValueTarget;
using UnityEngine;

namespace Rentetor.ValleLia.Missions.UI
{
    internal class MissionRewardAmountView : MissionRewardUiElement
    {

        [SerializeField] private IntTarget _target;

        protected override void SetUp(MissionReward instance) => _target.SafeSetValue(instance.Safe()?.RewardAmount ?? 0);
    }
}
