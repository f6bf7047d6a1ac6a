/*
 * Declares a localization variable that holds a reward type, shown as "Reward" when picking
 * variables. The view writes the current reward's type into that variable so a localized string
 * can format it. The variable is fetched from the localized string once, or created if the string
 * has none, and is then reused. Each SetUp updates its value and sets it back on the string.
 */
using System;
using Rentetor.Tools;
using Rentetor.Tools.Localization;
using UnityEngine;
using UnityEngine.Localization;
using UnityEngine.Localization.SmartFormat.PersistentVariables;

namespace Rentetor.ValleLia.Missions.UI
{
    [Serializable]
    [DisplayName("Reward")]
    internal class MissionRewardTypeVariable : Variable<MissionRewardType>
    { }
    
    internal class MissionRewardTypeLocalizationVariableView : MissionRewardUiElement
    {
        [SerializeField] private LocalizeStringVariable _variable;

        private MissionRewardTypeVariable _persistentVariable;

        /// <summary>
        /// Cached on first access; falls back to a fresh variable when the string holds none of
        /// this type.
        /// </summary>
        private MissionRewardTypeVariable PersistentVariable => _persistentVariable ??= _variable.SafeGetVariable<MissionRewardTypeVariable>() ?? new MissionRewardTypeVariable();

        protected override void SetUp(MissionReward reward)
        {
            var variable = PersistentVariable;
            variable.Value = reward.Safe()?.RewardType;
            _variable.SafeSetPersistentVariable(variable);
        }

        private void OnValueChanged() => SetUp(Current);
        
    }
}
