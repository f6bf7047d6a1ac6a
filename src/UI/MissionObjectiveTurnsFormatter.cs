using Rentetor.ValleLia.Characteristics;
using UnityEngine;

namespace Rentetor.ValleLia.Missions.UI
{
    /// <summary>
    /// The objective's own text with its full turn limit, as shown on the first turn.
    /// </summary>
    [CreateAssetMenu(fileName = "MissionObjectiveTurnsFormatter", menuName = "ValleLia/Missions/MissionObjectiveTurnsFormatter")]
    public class MissionObjectiveTurnsFormatter : MissionObjectiveFormatter
    {
        [SerializeField] private Characteristic _turnsCount;

        public override string Format(MissionObjective objective) => objective.Format(objective.GetValue(_turnsCount));
    }
}
