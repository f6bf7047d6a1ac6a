/*
 * Narration tag asset type that adds nothing to MissionTag.
 */
using UnityEngine;

namespace Rentetor.ValleLia.Missions
{
    [CreateAssetMenu(fileName = "MissionNarrationTag", menuName = "ValleLia/Missions/MissionNarrationTag")]
    public class MissionNarrationTag : MissionTag
    {
    }
}
