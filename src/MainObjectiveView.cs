/*
 * Shows a mission's first objective as text. With no mission or no objective it shows the
 * no-objective text; otherwise the objective formats itself with a remaining-turn count. The
 * result then goes through the formatter's keyword expansion before it is set on the text
 * component.
 */
using Rentetor.ValleLia.Characteristics;
using Rentetor.Tools;
using UnityEngine;

namespace Rentetor.ValleLia.Missions
{
    public class MainObjectiveView : MonoBehaviour
    {
        [SerializeField] [ContextualizedText] private string _noObjectiveText = "NO OBJECTIVE";
        [SerializeField] private RentetorText _text = null;
        [SerializeField] private Formatter _formatter;
        [SerializeField] private Characteristic _turnsCount;

        public void Set(MissionSheet mission)
        {
            Set(mission, 1);
        }

        public void Set(MissionSheet mission, int turnsCount)
        {
            MissionObjective objective = mission?.Objectives.SafeGet(0);

            string description = null;

            if (objective == null)
            {
                description = _noObjectiveText;
            }
            else
            {
                // The count includes the current turn. With the objective's turn characteristic at
                // 5 and turnsCount 2, turns is 5 - 2 + 1 = 4; the one-argument Set passes 1 and
                // gets 5.
                int turns = objective.GetValue(_turnsCount) - turnsCount + 1;

                description = objective.Format(turns);
            }

            description = _formatter.ExpandKeywords(description);

            _text.SetText(description);
        }
    }
}
