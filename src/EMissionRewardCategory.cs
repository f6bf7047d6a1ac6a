/*
 * Lists the two categories a mission reward can belong to.
 */
namespace Rentetor.ValleLia.Missions
{
    public enum EMissionRewardCategory
    {
        Main,
        Secondary
    }
}
