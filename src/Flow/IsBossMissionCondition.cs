/*
 * Condition for a state machine that passes when the referenced mission sheet is a boss mission,
 * or a miniboss mission when that is allowed.
 */
using Rentetor.Tools.FSM;
using Rentetor.Tools.References;
using UnityEngine;

namespace Rentetor.ValleLia.Missions.Flow
{
    internal class IsBossMissionCondition : FsmCondition
    {
        [SerializeField] private MissionSheetReference _reference;
        [SerializeField] private bool _allowMiniboss = true;

        public override bool IsValid()
        {
            var mission = _reference.SafeGetObject();
            if (mission.IsNull()) return false;
            // With _allowMiniboss on, a miniboss mission passes even when IsBossMission is false;
            // with it off, only IsBossMission decides.
            if (_allowMiniboss && mission.IsMiniBossMission) return true;
            return mission.IsBossMission;
        }
    }
}
