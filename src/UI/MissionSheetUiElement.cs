/*
 * Base for components that display one part of a mission sheet.
 */
using Rentetor.Tools.GUI;

namespace Rentetor.ValleLia.Missions.UI
{
    public abstract class MissionSheetUiElement : SelectableUiElement<MissionSheet>
    {

    }
}
