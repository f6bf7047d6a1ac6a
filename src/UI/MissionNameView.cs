using Rentetor.Tools;
using UnityEngine;

namespace Rentetor.ValleLia.Missions.UI
{
    /// <summary>
    /// SetUp is empty, so the assigned text is never changed by the sheet.
    /// </summary>
    internal class MissionNameView : MissionSheetUiElement
    {
        [SerializeField] private RentetorText _text;

        protected override void SetUp(MissionSheet instance)
        {
        }
    }
}
