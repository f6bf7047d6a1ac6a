/*
 * Selectable view tying mission rewards to their reference asset and elements.
 */
using Rentetor.Tools.GUI;

namespace Rentetor.ValleLia.Missions.UI
{
    public class MissionRewardUiView : SelectableAssetUI<MissionReward, MissionRewardReference, MissionRewardUiElement> { }
}
