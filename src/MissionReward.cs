/*
 * Reward asset holding a type, an amount and an optional icon. Its text is the amount followed by
 * the type's name, so 3 with a type asset named "abc.def" gives "3 abc".
 */
using Rentetor.Tools;
using Rentetor.Tools.GUI;
using System;
using UnityEngine;
using UnityEngine.AddressableAssets;

namespace Rentetor.ValleLia.Missions
{
    [CreateAssetMenu(fileName = "MissionReward", menuName = "ValleLia/Missions/MissionReward")]
    public class MissionReward : RentetorScriptableObject, IUpdateable, IUpdateable<Action>
    {
        [SerializeField] private MissionRewardType _rewardType;
        [SerializeField] private AssetReferenceAtlasedSprite _iconRef;
        [SerializeField] private int _rewardAmount;

        public MissionRewardType RewardType => _rewardType;
        public int RewardAmount => _rewardAmount;
        public string DisplayName => ToString();

        /// <summary>
        /// A custom icon is used when its runtime key is valid; otherwise the type's icon is used,
        /// or null when there is no type.
        /// </summary>
        public AssetReferenceAtlasedSprite IconRef
        {
            get
            {
                // try to return custom icon
                if (_iconRef.RuntimeKeyIsValid()) return _iconRef;

                // if no custom icon is specified, returns the type icon
                return _rewardType.IsNotNull() ? _rewardType.IconRef : null;
            }
        }

        public override string ToString()
        {
            return $"{_rewardAmount} {_rewardType}";
        }

        public void RegisterUpdateCallback(Action callback, bool toggle)
        {
        }
    }
}
