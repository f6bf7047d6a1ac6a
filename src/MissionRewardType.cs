/*
 * Reward category asset whose unique id and display name come from its keyword asset, both null
 * without one. Its icon is the fallback for rewards of this type.
 */
using Rentetor.Tools;
using Rentetor.Tools.ContextualizedText;
using UnityEngine;
using UnityEngine.AddressableAssets;

namespace Rentetor.ValleLia.Missions
{
    [CreateAssetMenu(fileName = "MissionRewardType", menuName = "ValleLia/Missions/MissionRewardType")]
    public class MissionRewardType : RentetorScriptableObject, IContextualizable, IUniqueId
    {
        [SerializeField] private KeywordAsset _keyword;
        [SerializeField] private AssetReferenceAtlasedSprite _iconRef;

        public AssetReferenceAtlasedSprite IconRef => _iconRef;

        public override string ToString()
        {
            return name.Split('.').SafeGet(0);
        }

        public string UniqueId => _keyword.IsNotNull() ? _keyword.UniqueId : null;
        public string DisplayName => _keyword.IsNotNull() ? _keyword.DisplayName : null;
    }
}
