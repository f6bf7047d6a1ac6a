using UnityEngine;

namespace Rentetor.ValleLia.LevelBuilding
{
    /// <summary>
    /// The reinforcements of the rooms whose completion count lies in its range, bounds included.
    /// </summary>
    [CreateAssetMenu(fileName = "RoomProfileConfig", menuName = "ValleLia/LevelBuilding/RoomProfileConfig")]
    public class RoomProfileConfig : RentetorScriptableObject
    {
        [SerializeField] private int _minCompletionCount;
        [SerializeField] private int _maxCompletionCount;
        [SerializeField] private EnemyReinforcementsConfig _reinforcements;

        public EnemyReinforcementsConfig ReinforcementsConfig => _reinforcements;

        public bool MatchCompletionCount(int completionCount)
            => completionCount >= _minCompletionCount && completionCount <= _maxCompletionCount;
    }
}
