/*
 * Reference asset type for MissionObjective, with no members beyond the generic Reference base.
 */
using Rentetor.Tools.References;
using UnityEngine;

namespace Rentetor.ValleLia.Missions
{
    [CreateAssetMenu(fileName = "MissionObjectiveReference.reference", menuName = "ValleLia/Missions/MissionObjectiveReference")]
    public class MissionObjectiveReference : Reference<MissionObjective>
    {
    }
}
