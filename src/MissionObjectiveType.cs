/*
 * Turns an objective type's localized format string into display text. "[TURNCOUNT]" becomes the
 * turn count, and each listed characteristic's placeholder, its ToString in brackets, becomes that
 * characteristic's value in the given stats.
 */
using Rentetor.ValleLia.Characteristics;
using Rentetor.Tools;
using System.Collections.Generic;
using UnityEngine;

namespace Rentetor.ValleLia.Missions
{
    [CreateAssetMenu(fileName = "MissionObjectiveType", menuName = "ValleLia/Missions/MissionObjectiveType")]
    public class MissionObjectiveType : RentetorScriptableObject
    {
        [SerializeField][ContextualizedText]private string _format;
        [SerializeField] private List<Characteristic> _variables;

        internal List<Characteristic> Variables => _variables;

        /// <summary>
        /// The turn count is always substituted. With null stats, characteristic placeholders stay
        /// as written; a characteristic printing as X is matched only by "[X]".
        /// </summary>
        internal string Format(Stats stats, int turns)
        {
            string value = _format.Replace("[TURNCOUNT]", turns.ToCulture());

            if (stats.IsNotNull())
            {
                foreach (var variable in Variables)
                {
                    int variableValue = stats.Get(variable);
                    value = value.Replace($"[{variable}]", variableValue.ToCulture());
                }
            }

            return value;
        }

        public override string ToString()
        {
            return name.Split('.').SafeGet(0);
        }
    }
}
