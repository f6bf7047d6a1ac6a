/*
 * Objective asset that pairs an objective type with a stats set; formatting and value lookup both
 * go through these two.
 */
using Rentetor.ValleLia.Characteristics;
using Rentetor.Tools;
using System;
using UnityEngine;

namespace Rentetor.ValleLia.Missions
{
    [CreateAssetMenu(fileName = "MissionObjective", menuName = "ValleLia/Missions/MissionObjective")]
    public class MissionObjective : RentetorScriptableObject
    {
        [SerializeField] private MissionObjectiveType _objectiveType;
        [SerializeField] private Stats _stats;

        public MissionObjectiveType ObjectiveType => _objectiveType;
        public string DisplayName => ToString();

        public string Format(int turns)
        {
            return _objectiveType.Format(_stats, turns);
        }

        /// <summary>
        /// Returns -1 when no stats are assigned, and MainObjectiveView uses that value as is in
        /// its turn arithmetic.
        /// </summary>
        public int GetValue(Characteristic characteristic)
        {
            if(_stats.IsNull() == false)
            {
                return _stats.Get(characteristic);
            }
            else
            {
                return -1;
            }
        }

        /// <summary>
        /// Display name is the asset name up to its first dot, so "abc.def" gives "abc".
        /// </summary>
        public override string ToString()
        {
            return name.Split('.')[0];
        }
    }
}
