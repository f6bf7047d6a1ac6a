/*
 * Base for components that display one part of a mission reward.
 */
using Rentetor.Tools.GUI;

namespace Rentetor.ValleLia.Missions.UI
{
    public abstract class MissionRewardUiElement : SelectableUiElement<MissionReward>
    {
    
    }
}
