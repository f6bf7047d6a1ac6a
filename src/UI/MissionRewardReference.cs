/*
 * Reference asset, creatable from the asset menu, that holds one mission reward.
 */
using UnityEngine;
using Rentetor.Tools.References;

namespace Rentetor.ValleLia.Missions.UI
{
    [CreateAssetMenu(fileName = "MissionReward.reference", menuName = "ValleLia/Missions/MissionRewardReference")]
    public class MissionRewardReference : Reference<MissionReward>
    {
    }
}
