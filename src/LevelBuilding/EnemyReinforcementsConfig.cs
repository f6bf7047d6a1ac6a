using UnityEngine;

namespace Rentetor.ValleLia.LevelBuilding
{
    /// <summary>
    /// How enemy reinforcements arrive during a mission.
    /// </summary>
    [CreateAssetMenu(fileName = "EnemyReinforcementsConfig", menuName = "ValleLia/LevelBuilding/EnemyReinforcementsConfig")]
    public class EnemyReinforcementsConfig : RentetorScriptableObject
    {
    }
}
