using UnityEngine;

namespace Rentetor.ValleLia.LevelBuilding
{
    /// <summary>
    /// Describes a biome; missions and pools point at it.
    /// </summary>
    [CreateAssetMenu(fileName = "BiomeSheet", menuName = "ValleLia/LevelBuilding/BiomeSheet")]
    public class BiomeSheet : RentetorScriptableObject
    {
    }
}
