/*
 * Base for assets that turn a mission objective into display text.
 */
namespace Rentetor.ValleLia.Missions.UI
{
    public abstract class MissionObjectiveFormatter : RentetorScriptableObject
    {
        public abstract string Format(MissionObjective objective);
    }
}
