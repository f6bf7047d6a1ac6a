/*
 * Condition asset for a state machine that passes only when the referenced mission sheet is one of
 * the listed valid missions.
 */
using System.Collections.Generic;
using Rentetor.Tools.FSM;
using Rentetor.Tools.References;
using UnityEngine;

namespace Rentetor.ValleLia.Missions.Flow
{
    [CreateAssetMenu(fileName = "MissionIsInListCondition", menuName = "ValleLia/Missions/MissionIsInListCondition")]
    internal class MissionIsInListCondition : FsmCondition
    {
        [SerializeField] private MissionSheetReference _reference;
        [SerializeField] private List<MissionSheet> _validMissions;

        public override bool IsValid()
        {
            // The checks short-circuit, so a missing reference, or one with no value, yields false
            // before the list is searched.
            return _reference.IsNotNull() && _reference.HasValue && _validMissions.Contains(_reference.Object);
        }
    }
}
