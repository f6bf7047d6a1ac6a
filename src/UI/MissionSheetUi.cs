/*
 * Selectable view tying mission sheets to their reference and elements.
 */
using Rentetor.Tools.GUI;

namespace Rentetor.ValleLia.Missions.UI
{
    public class MissionSheetUi : SelectableUI<MissionSheet, MissionSheetReference, MissionSheetUiElement> { }
}
