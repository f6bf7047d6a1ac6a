/*
 * Lists the biomes, with None as the default zero value.
 */
namespace Rentetor.ValleLia.LevelBuilding
{
    public enum EBiome
    {
        None,
        Plains,
        Forest,
        Mountains
    }
}
