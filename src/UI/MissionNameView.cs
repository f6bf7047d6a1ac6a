/*
 * Shows the mission sheet's display name, passing null text when no sheet is given.
 */
using Rentetor.Tools;
using UnityEngine;

namespace Rentetor.ValleLia.Missions.UI
{
    internal class MissionNameView : MissionSheetUiElement
    {
        [SerializeField] private RentetorText _text;

        protected override void SetUp(MissionSheet instance) => _text.SafeSetText(instance.Safe()?.DisplayName);
    }
}
