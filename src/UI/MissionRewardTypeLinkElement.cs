/*
 * Points a link trigger at the reward's type, or clears the link when the reward or its type is
 * missing.
 */
using Rentetor.Tools;
using Rentetor.Tools.GUI.Popups;
using UnityEngine;

namespace Rentetor.ValleLia.Missions.UI
{
    internal class MissionRewardTypeLinkElement : MissionRewardUiElement
   {
        [SerializeField] private LinkTrigger _link;

        protected override void SetUp(MissionReward instance)
        {
            if(instance == null || instance.RewardType == null)
                _link.SafeSetLink(null);
            else
                _link.SafeSetLink(instance.RewardType);
        }
    }
}
