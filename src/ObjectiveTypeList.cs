/*
 * An asset type holds a list of mission objective types.
 */
using UnityEngine;

namespace Rentetor.ValleLia.Missions
{
    [CreateAssetMenu( fileName = "ObjectiveTypeList", menuName = "ValleLia/Missions/ObjectiveTypeList")]
    public class ObjectiveTypeList : Values.ListValue<MissionObjectiveType>
    {
        
    }
}
