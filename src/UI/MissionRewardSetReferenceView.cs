/*
 * Copies each reward this element is set up with into a shared reward reference asset.
 */
using Rentetor.Tools;
using UnityEngine;

namespace Rentetor.ValleLia.Missions.UI
{
    internal class MissionRewardSetReferenceView : MissionRewardUiElement
    {
        [SerializeField] private MissionRewardReference _reference;

        protected override void SetUp(MissionReward instance) => _reference.SafeSetObject(instance);
    }
}
